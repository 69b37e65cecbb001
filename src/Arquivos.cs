/*
 * Reads and writes curve table files made of four header lines followed by one "first;second" line
 * per table column. WriteFullFile saves to the given path plus ".cft". ReadFullFile takes the row
 * count from the fourth header line and fills the two-row string array Curva. Any error ends in a
 * message box.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace EOL_Win
{
    public class Arquivos
    {
        public Arquivos()
        {
        }

        private string notas;
        private string arquivo_;

        /// <summary>
        /// The curve of the file ReadFullFile read last: row 0 holds the first value of each data
        /// line and row 1 the second.
        /// </summary>
        public string[,] Curva { get; private set; }

        public void ReadFullFile(string local)
        {
            string linha = "";

            if (File.Exists(local))
            {
                try
                {
                    using StreamReader aux = new StreamReader(local);

                    char[] delimiter = { ';' };

                    linha = aux.ReadLine();      //Versão
                    linha = aux.ReadLine();      //Produto
                    linha = aux.ReadLine();      //Tabela
                    linha = aux.ReadLine();      //PROTECAO
                    string[] Pro = linha.Split();
                    // The first space-separated token of the fourth line sets the row count; more
                    // data lines than that, or a line without ';', throws and shows the error box.
                    string[,] aux_curva = new string[2, Convert.ToUInt16(Pro[0])];
                    short i = 0;


                    while ((linha = aux.ReadLine()) != null)
                    {
                        string[] dados = linha.Split(delimiter);
                        aux_curva[0, i] = dados[0];
                        aux_curva[1, i] = dados[1];
                        i++;
                    }
                    Curva = aux_curva;

                }
                catch
                {
                    MessageBox.Show("Erro ao abrir arquivo");
                }
            }
        }

        public void WriteFullFile(string local, ushort[,] tabela, ushort size, ushort prestart, ushort droda, ushort dentes)
        {
            string nomeArquivo = local + ".cft";

            try
            {
                using (var fs =
                    new StreamWriter(nomeArquivo))
                {
                    string text;
                    // Header order written: dentes, droda, prestart, then size as the fourth line,
                    // which is where ReadFullFile looks for the count.
                    fs.WriteLine(dentes.ToString());
                    fs.WriteLine(droda.ToString());
                    
                    //Para salvar o tempo de pre partida
                    fs.WriteLine(prestart.ToString());

                    // Salva o tamanho da curva
                    fs.WriteLine(size.ToString());

                    // Escreve o super pacote no txt
                    for (short i = 0; i < size; i++)
                    {
                        // One line per column of the two-row table: tabela[0,3] = 120 and
                        // tabela[1,3] = 45 write "120;45". size must not exceed the table width.
                        text = (tabela[0, i].ToString() + ";" + tabela[1, i].ToString());
                        fs.WriteLine(text);
                    }
                    fs.Close();
                 }
            }
            catch
            {
                MessageBox.Show("Erro ao escrever no arquivo");
            }
        }

    }
}
