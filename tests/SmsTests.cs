using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DradaRia.Tests
{
    public class SmsTests : Robot
    {
        [Fact]
        public void ManualSendReportsWhetherTheGatewayTookIt()
        {
            // The typed number is logged as DA with 689 in front, and the box reports whether the
            // gateway accepted it.
            Find<TextBox>("txt_msg").Text = "Bonjour, votre attestation est prête.";
            Find<TextBox>("txt_no").Text = "87654321";
            Assert.Equal(new[] { "Message envoyé au 87654321" }, Click("btn_send"));
            Assert.Contains("\"DA\": \"68987654321\", \"Content\": \"Bonjour, votre attestation est prête.\"", Assert.Single(Log("sms.log")));

            Find<TextBox>("txt_no").Text = "1234";
            // The four-digit number is refused, and sms.log keeps its single line: nothing is
            // logged for it.
            Assert.Equal(new[] { "Message non envoyé au 1234" }, Click("btn_send"));
            Assert.Single(Log("sms.log"));
        }

        [Fact]
        public void SmsRunSendsAndRecordsEachReminder()
        {
            Click("btn_refresh_sms");

            Assert.Empty(Click("bouton_envoyer"));

            Assert.Equal(0, Grid.Rows.Count);
            string[] sent = Log("sms.log");
            Assert.Equal(3, sent.Length);
            // The sent text keeps its apostrophe, while the recorded one below has it turned into
            // a space.
            Assert.Contains("\"DA\": \"68987111102\", \"Content\": \"Ia ora na, votre prime du contrat HA-2002 n'est pas réglée à ce jour.\"", sent[1]);
            DataTable recorded = Query("select compte_id, mobile, message, sms_id, no_relance from sp_relances_sms order by compte_id");
            Assert.Equal(new[] { "1", "1", "2" }, recorded.Rows.Cast<DataRow>().Select(r => r["no_relance"].ToString()));
            Assert.Equal("Ia ora na, votre prime du contrat HA-2002 n est pas réglée à ce jour.", recorded.Rows[1]["message"]);
            // The recorded sms_id is the id that opens the matching gateway log line.
            Assert.StartsWith("{\"id\": " + recorded.Rows[1]["sms_id"] + ",", sent[1]);
            // After the run, refreshing shows no row, so reminders just sent are not listed again.
            Click("btn_refresh_sms");
            Assert.Equal(0, Grid.Rows.Count);
        }

        [Fact]
        public void RenewalRunSendsTheComposedMessageAndRecordsTheListType()
        {
            // REN-15 rows carry a composed Message column; the second row's text is kept to
            // compare with what was sent.
            Click("btn_ren_15");
            string message = Grid.Rows[1].Cells["Message"].Value.ToString();

            Assert.Empty(Click("bouton_envoyer"));

            Assert.Equal(0, Grid.Rows.Count);
            Assert.Contains("\"DA\": \"68987221502\", \"Content\": \"" + message + "\"", Log("sms.log")[1]);
            DataTable recorded = Query("select type, contrat, montant, mobile, message from sp_relance_renouvellement order by contrat");
            Assert.Equal(3, recorded.Rows.Count);
            // type is read as a long and is 15 for every row from this list.
            Assert.All(recorded.Rows.Cast<DataRow>(), r => Assert.Equal(15L, r["type"]));
            Assert.Equal("HA-1502", recorded.Rows[1]["contrat"]);
            Assert.Equal(message.Replace("'", " "), recorded.Rows[1]["message"]);
        }

        [Fact]
        public void MailingRefusesAnEmptyMessageThenPostsEachNumberOnceConfirmed()
        {
            Click("btn_sms_clients");

            // With an empty txt_msg the mailing stops at a warning and leaves all three rows.
            Assert.Equal(new[] { "vous devez saisir un message !" }, Click("bouton_envoyer"));
            Assert.Equal(3, Grid.Rows.Count);

            Find<TextBox>("txt_msg").Text = "Nos bureaux seront fermés le 24/12.";
            // The confirmation box counts the rows, and answering Yes lets the posts go out.
            Assert.Equal(new[] { "Vous vous apprétez a envoyer 3 ligne " }, Click("bouton_envoyer", DialogResult.Yes));

            Assert.Equal(0, Grid.Rows.Count);
            string[] posts = Log("posts.log");
            // Splitting a logged post at double quotes puts the number in the eighth piece; there
            // is one post per number, in grid order.
            Assert.Equal(new[] { "87330001", "87330002", "89330003" }, posts.Select(p => p.Split('"')[7]));
            Assert.All(posts, p => Assert.Contains("\"message\": \"Nos bureaux seront fermés le 24/12.\"", p));
        }

        [Fact]
        public void SendsReportEachMessageThatCannotReachItsServer()
        {
            // Port 1 on localhost is used so that connections are refused; Setting changes last
            // until Dispose, which makes Mono read the settings file again.
            Setting("url_sms", "http://localhost:1/sender/httpconnect.jsp");
            Setting("uri_relance_post_sms", "http://localhost:1/new/popup-relance-post-sms.php");
            Find<TextBox>("txt_no").Text = "87654321";
            Find<TextBox>("txt_msg").Text = "Nos bureaux seront fermés le 24/12.";

            Assert.Equal(new[] { "Message non envoyé au 87654321" }, Click("btn_send"));
            foreach (string list in new[] { "btn_refresh_sms", "btn_ren_35" })
            {
                Click(list);
                List<string> shown = Click("bouton_envoyer");
                // Each of the three rows shows its own failure box, and the grid is still emptied.
                Assert.Equal(3, shown.Count);
                Assert.All(shown, t => Assert.EndsWith(" n'a pas pu être envoyé!", t));
                Assert.Equal(0, Grid.Rows.Count);
            }
            // Failed sends leave no row in either table.
            Assert.Empty(Query("select 1 from sp_relances_sms union all select 1 from sp_relance_renouvellement").Rows.Cast<DataRow>());

            Click("btn_sms_clients");
            List<string> mailing = Click("bouton_envoyer", DialogResult.Yes);
            // The first box is the confirmation, then one error for each of the three numbers.
            Assert.Equal(4, mailing.Count);
            Assert.All(mailing.Skip(1), t => Assert.StartsWith("Erreur lors de l'envoi du SMS : ", t));
            Assert.Equal(0, Grid.Rows.Count);
        }
    }
}
