/*
 * Checks whether a newer release exists and offers to open the download page. A fixed JSON file is
 * fetched and deserialized into VersionInfo, and its Version is compared with the softwareVersion
 * setting. If the user answers Yes, the page address is started with its default handler. A failed
 * fetch or unreadable JSON yields null and ends the check silently, while an exception thrown
 * later, for example by Process.Start, is shown in an error box.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using EOL_Win.Properties;
using System;

namespace EOL_Win
{

    public class VersionVerification
    {
        private static readonly string currentVersion = Settings.Default.softwareVersion; // Ex: 1.0.0
        private static readonly string versionUrl = Settings.Default.versionUrl; // JSON publicado no site

        public VersionVerification()
        {
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or observe when it finishes, so
        /// every exception is caught inside. After the await it resumes on the caller's
        /// synchronization context, so a call from the UI thread shows the dialog on that thread.
        /// </summary>
        public static async void CheckForUpdates()
        {
            try
            {
                VersionInfo latestVersionInfo = await GetLatestVersionFromServer();
                // The page opened is always this fixed address, which replaces any Url sent in the
                // JSON.
                if (latestVersionInfo != null)
                    latestVersionInfo.Url = "https://materiais.vendor-updates.example/eoltest";

                // Verificar se a versão do servidor é mais recente
                if (latestVersionInfo != null && IsNewVersionAvailable(latestVersionInfo.Version))
                {
                    // Exibir mensagem para atualização
                    DialogResult result = MessageBox.Show(
                        $"Uma nova versão {latestVersionInfo.Version} está disponível! {latestVersionInfo.ReleaseNotes}\nDeseja atualizar?",
                        "Nova versão disponível",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                    if (result == DialogResult.Yes)
                    {
                        Process.Start(latestVersionInfo.Url); // Abrir página de download
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao verificar versão: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates and disposes one HttpClient per check. A network error, a non-success status or
        /// malformed JSON all return null instead of throwing.
        /// </summary>
        private static async Task<VersionInfo> GetLatestVersionFromServer()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    string jsonResponse = await client.GetStringAsync(versionUrl);
                    return JsonConvert.DeserializeObject<VersionInfo>(jsonResponse);
                }
                catch (Exception)
                {
                    return null; // Caso ocorra algum erro ao buscar a versão
                }
            }
        }

        /// <summary>
        /// When both strings parse, the comparison is numeric, so 1.10.0 counts as newer than
        /// 1.9.0. Otherwise it falls back to a culture-aware string compare, and a null server
        /// version sorts below any text, so no update is offered.
        /// </summary>
        private static bool IsNewVersionAvailable(string latestVersion)
        {
            // Comparar versões corretamente
            Version current, latest;
            if (Version.TryParse(currentVersion, out current) && Version.TryParse(latestVersion, out latest))
                return current < latest;
            return string.Compare(currentVersion, latestVersion) < 0;
        }
    }

    public class VersionInfo
    {
        public string Version { get; set; }
        public string Url { get; set; }
        public string ReleaseNotes { get; set; }
    }
}
