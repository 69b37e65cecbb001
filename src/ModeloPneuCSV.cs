/*
 * Keeps the tyre model catalogue in Pneus.pns beside the executable, one model per line as
 * id;width;profile;rim;diameter; with a trailing semicolon. WriteFullFile appends a model unless
 * the same four values are already stored, and uses the current line count from NumberOfLines as
 * its id. ReadModels turns each line into a display string, ReadDiameter looks up a diameter by
 * id, and ReadFullFile shows every field in message boxes. Every method reopens the file on each
 * call and reports failures through message boxes or return values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace EOL_Win
{
    public class ModeloPneuCSV
    {
        /// <summary>
        /// Resolved from the application's base directory, so the file sits next to the executable
        /// whatever the working directory is.
        /// </summary>
        private static string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        private static string filepath = Path.Combine(baseDirectory, "Pneus.pns");
        private string notas;
        private string arquivo_;


        public ModeloPneuCSV()
        {
            // inicia a classe modelo csv de pneus
        }

        public void ReadFullFile()
        {
            try
            {
                using (var reader = new StreamReader(filepath))
                {
                    string linhas;

                    while ((linhas = reader.ReadLine()) != null)
                    {
                        //verifica se a linha e no formato certo: ID(Não utilizar a posição 0;Largura;Perfil;Rodado;Diâmetro
                        var fields = linhas.Split(';');

                        // Because of the trailing semicolon, a well-formed line splits into six
                        // fields with the last one empty; any other count shows a warning, but the
                        // fields are still displayed.
                        if (fields.Length != 6) MessageBox.Show("Arquivo corrompido!! Favor corrija");

                        //pega os valores da linha e dá um display para demonstrar os valores dos pneus
                        foreach (var item in fields) MessageBox.Show(item);
                    }
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show("Erro ao abrir o arquivo:" + erro.Message);
            }
        }

        /// <summary>
        /// Returns one string per line with at least five fields; for example 3;195;65;15;634;
        /// becomes "195/ 65R 15". When every line came from WriteFullFile, the list index matches
        /// the id. On a read failure, such as a missing file, it shows a notice and returns null,
        /// so callers must check for null.
        /// </summary>
        public List<string> ReadModels()
        {
            try
            {
                using (var reader = new StreamReader(filepath))
                {
                    string linhas;

                    var modelo = new List<string>();

                    while ((linhas = reader.ReadLine()) != null)
                    {
                        //verifica se a linha e no formato certo: ID(Não utilizar a posição 0;Largura;Perfil;Rodado;Diâmetro
                        var fields = linhas.Split(';');

                        //se a linha auxiliar for /= de null, pega os valores da linha e concatena para jogar o modelo como string para a lista.
                        if (fields.Length >= 5)
                            modelo.Add(fields[1] + "/ " + fields[2] + "R " + fields[3]);
                    }

                    return modelo;
                }
            }
            catch
            {
                MessageBox.Show("Sem nenhum modelo de Pneu cadastrado, por favor cadastre um", "ATENÇÃO!");

                return null;
            }
        }

        //retorna o diâmetro do modelo com o id informado
        public int ReadDiameter(int id)
        {
            // Scans for the first line with at least five fields whose id equals the requested one
            // and returns its diameter; for example id 3 on 3;195;65;15;634; gives 634. Returns -1
            // when no line matches or the file can't be read.
            try
            {
                using (var reader = new StreamReader(filepath))
                {
                    string linhas;

                    var modelo = new List<string>();
                    while ((linhas = reader.ReadLine()) != null)
                    {
                        //verifica se a linha e no formato certo: ID(Não utilizar a posição 0;Largura;Perfil;Rodado;Diâmetro
                        var fields = linhas.Split(';');

                        if (fields.Length >= 5)
                        {
                            // An id field that fails to parse leaves idvalid at 0, so such a line
                            // matches a request for id 0.
                            int.TryParse(fields[0], out var idvalid);
                            if (idvalid == id)
                            {
                                // A diameter field that fails to parse is returned as 0.
                                int.TryParse(fields[4], out var diam);
                                return diam;
                            }
                        }
                    }

                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        //conta as linhas do arquivo
        public int NumberOfLines()
        {
            // Returns 0 when the file doesn't exist yet, so the first model appended gets id 0;
            // returns -1 after a message if reading fails. Blank lines are counted too.
            try
            {
                if (!File.Exists(filepath)) return 0;
                using (var reader = new StreamReader(filepath))
                {
                    var contagem = 0;
                    while (reader.ReadLine() != null) contagem++;

                    return contagem;
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show("Erro ao ler o arquivo: " + erro.Message);
            }

            return -1;
        }

        //Adiciona modelos com os valores especificados nos campos de adicionar modelos
        public void WriteFullFile(double width, double profile, double rim, int diam)
        {
            // The casts truncate width and profile to whole numbers, while rim is formatted as a
            // double in the current culture; for example (195.7, 65.2, 15, 634) gives
            // "195;65;15;634;".
            var linhasparadicionar = string.Format("{0};{1};{2};{3};", (int)width, (int)profile, rim, diam);
            try
            {
                var repetido = false;
                if (File.Exists(filepath))
                    using (var reader = new StreamReader(filepath))
                    {
                        string linhas;
                        while ((linhas = reader.ReadLine()) != null)
                        {
                            // The duplicate test rebuilds fields 1 to 4 in the written format and
                            // compares them with the new text, so the id is ignored and an
                            // identical model under any id counts as already stored.
                            var fields = linhas.Split(';');

                            //verifica se o modelo já está no arquivo
                            if (fields.Length >= 5 && fields[1] + ";" + fields[2] + ";" + fields[3] +
                                ";"
                                + fields[4] + ";" == linhasparadicionar) repetido = true;
                        }
                    }

                if (!repetido)
                {
                    // The id is the line count before the append, so with three lines present the
                    // new model is written as 3;195;65;15;634;.
                    var idpneu = NumberOfLines();
                    // Append mode creates the file when it doesn't exist yet.
                    using (var append = new StreamWriter(filepath, true))
                    {
                        append.Write(idpneu + ";" + linhasparadicionar);
                        append.WriteLine();
                        MessageBox.Show("Modelo Adicionado!");
                    }
                }
                else
                {
                    MessageBox.Show("Esse modelo já está cadastrado!");
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show("Erro ao escrever o arquivo: " + erro.Message);
            }
        }
    }
}
