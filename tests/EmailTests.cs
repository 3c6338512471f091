/*
 * Runs the email reminder list end to end: the list is loaded, the send button is clicked, and
 * each test checks that the grid is left empty, which mail files were written under Out/mails and
 * which rows were recorded in sp_relances_email. The second test breaks one address first, to see
 * that only that row fails.
 */
using System.Data;
using System.IO;
using System.Linq;
using DradaRia.SolvaVo;
using Xunit;

namespace DradaRia.Tests
{
    public class EmailTests : Robot
    {
        [Fact]
        public void EmailRunMailsAndRecordsEachReminder()
        {
            Click("btn_refresh_email");

            Assert.Empty(Click("bouton_envoyer"));

            Assert.Equal(0, Grid.Rows.Count);
            // Shorter paths come first and equal lengths sort alphabetically, so names that differ
            // only by a trailing number fall in numeric order.
            string[] mails = Directory.GetFiles(Path.Combine(Out, "mails")).OrderBy(m => m.Length).ThenBy(m => m).Select(File.ReadAllText).ToArray();
            Assert.Equal(3, mails.Length);
            string middle = Mail.constructionMail("HA-4002", "15/10/2026", "Multirisque habitation l'Orée", "18750.5", "https://assureur.example/dossier/6002");
            // Line endings become \n and trailing newlines are dropped, so the file compares with
            // the headers, a blank line and the three mail parts joined.
            Assert.Equal("From: info@assureur.example\nTo: moana.client@example.com\nSubject: Relance d'impayé\n\n" + Mail.TopMail() + middle + Mail.BottomMail(),
                mails[1].Replace("\r\n", "\n").TrimEnd('\n'));
            DataTable recorded = Query("select compte_id, email, message, no_relance from sp_relances_email order by compte_id");
            Assert.Equal(new[] { "1", "1", "2" }, recorded.Rows.Cast<DataRow>().Select(r => r["no_relance"].ToString()));
            // The recorded message is the middle part with each apostrophe turned into a space, as
            // l'Orée becomes l Orée.
            Assert.Equal(middle.Replace("'", " "), recorded.Rows[1]["message"]);
        }

        [Fact]
        public void EmailRunReportsAMalformedAddressAndSendsTheRest()
        {
            Click("btn_refresh_email");
            // Only the first row's address is made malformed; the other two rows must still be
            // mailed and recorded.
            Grid.Rows[0].Cells["email"].Value = "moana.client";

            Assert.Equal(new[] { "Erreur lors de l'envoi du mail : The specified string is not in the form required for an e-mail address." }, Click("bouton_envoyer"));

            Assert.Equal(0, Grid.Rows.Count);
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Out, "mails")).Length);
            Assert.Equal(2, Query("select * from sp_relances_email").Rows.Count);
        }
    }
}
