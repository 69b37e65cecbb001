/*
 * Keeps parallel lists of tire width, profile and rim, and a list of diameters that calcTire
 * computes from them. Callers add one width, profile and rim through the insert methods and then
 * call insertDiam. insertDiam reads the last entry of each list, computes the diameter and appends
 * it, or rolls the three inputs back when that diameter is already registered. Each insert builds
 * a new list and swaps it into the field, so a list returned earlier does not show later inserts.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace EOL_Win
{
    /// <summary>
    ///  Classe responsável pelo cadastro dos pneus
    /// </summary>
    public class TireModels
    {
        private List<double> width { get; set; } // Largura do pneu (Ex: 205/55)
        private List<double> profile { get; set; } // Peril do pneu (Ex: 205/65)
        private List<double> rim { get; set; } // Aro do pneu (Ex: aro 17)
        public List<int> diameter { get; set; } // Diametro do pneu calculado a partir de largura/perfil/aro
        public bool tireADD { get; set; }
        /// <summary>
        /// Reused on every insertDiam call; its width, profile and rim are overwritten each time
        /// before calcDiameter runs.
        /// </summary>
        calcTire calc;
        public TireModels()
        {
            width = new List<double>();
            profile = new List<double>();
            rim = new List<double>();
            diameter = new List<int>();
            calc = new calcTire();
            tireADD = false; //Verifica se algum pneu foi setado atráves da tela EditModels
        }
        // Métodos para colocar largura, perfil e aro do pneu nas listas

        public List<double> insertWidth(double w)
        {
            List<double> temp = new List<double>();
            foreach (var item in width)
            {
                temp.Add(item);
            }
            temp.Add(w);
            // A zero value is rejected: the field keeps its previous list and returns it, and the
            // new list built above is discarded.
            if (temp[temp.Count - 1] == 0)
            {
                return width;
            }
            width = temp;
            return width;
        }
        public List<double> insertProfile(double p)
        {
            List<double> temp = new List<double>();
            foreach (var item in profile)
            {
                temp.Add(item);
            }
            temp.Add(p);
            // Same zero rule as insertWidth.
            if (temp[temp.Count - 1] == 0)
            {
                return profile;
            }
            profile = temp;
            return profile;
        }
        public List<double> insertRim(double r)
        {
            List<double> temp = new List<double>();
            foreach (var item in rim)
            {
                temp.Add(item);
            }
            temp.Add(r);
            if (temp[temp.Count - 1] == 0)
            {
                return rim;
            }
            rim = temp;
            return rim;
        }

        // Método que insere na lista de diametros o diametro de pneu novo, calculado a partir da largura/perfil/aro
        public List<int> insertDiam()
        {
            List<int> temp = new List<int>();
            foreach (var item in diameter)
            {
                temp.Add(item);
            }

            // Em temp é adicionado o diametro novo ao final da lista diameter             
            double w = width[width.Count - 1];
            // Each of the three lists must hold at least one entry; for an empty list Count - 1 is
            // -1 and the indexer throws ArgumentOutOfRangeException.
            double p = profile[profile.Count - 1];
            double r = rim[rim.Count - 1];
            calc.setWidth(w);
            calc.setProfile(p);
            calc.setRim(r);
            // The cast to int drops any fractional part, so uniqueness below is judged on whole
            // diameters only: two different size combinations that reach the same whole diameter
            // count as one model.
            int d = (int)calc.calcDiameter();
            bool equals = false;
            // Aqui é verificar se o diametro calculado ja existe na lista diameter
            foreach (var dm in diameter)
            {
                if (dm == d)
                {
                    equals = true;
                }
            }
            if (equals == false)
            {
                temp.Add(d);
            }
            else
            {
                MessageBox.Show("Modelo já existe");
                // RemoveAt drops the last entry, the one just added; diameter stays as before
                // because temp was copied without the new value.
                width.RemoveAt(width.Count - 1);
                profile.RemoveAt(profile.Count - 1);
                rim.RemoveAt(rim.Count - 1);
            }
            diameter = temp;
            return diameter;
        }
    }
}
