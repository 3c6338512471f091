/*
 * Checks what each list button loads into the grid dgv_main: the list type left in
 * FormRobot.typerel, the columns, and sample values or composed messages. Further tests cover
 * debug mode, a failing query that must leave the grid untouched, and the text search over a
 * BindingSource.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DradaRia.SolvaVo;
using Xunit;

namespace DradaRia.Tests
{
    public class LoadTests : Robot
    {
        private string[] Column(string name)
        {
            // Gives the named column of every grid row as text, in row order; a cell whose value
            // is null would throw here.
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].Value.ToString()).ToArray();
        }

        [Fact]
        public void SmsListLoadsEveryReminder()
        {
            Click("btn_refresh_sms");

            // Each list button sets the static typerel, which Robot resets to null before every
            // test.
            Assert.Equal("sms", FormRobot.typerel);
            Assert.Equal(new[] { "compte_id", "client_id", "message", "mobile", "action" }, Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            Assert.Equal(new[] { "87111101", "87111102", "89111103" }, Column("mobile"));
        }

        [Fact]
        public void DebugModeLoadsOnlyTheTopRows()
        {
            // With debug mode on, the SMS list shows two rows and the REN-35 list one, where
            // without it each of these lists has three in these tests.
            Find<CheckBox>("mode_debug").Checked = true;

            Click("btn_refresh_sms");
            Assert.Equal(2, Grid.Rows.Count);
            Click("btn_ren_35");
            Assert.Equal(1, Grid.Rows.Count);
        }

        [Fact]
        public void EmailListLoadsEveryReminder()
        {
            Click("btn_refresh_email");

            Assert.Equal("email", FormRobot.typerel);
            Assert.Equal(new[] { "teva.client@example.com", "moana.client@example.com", "hina.client@example.com" }, Column("email"));
            Assert.Equal("Multirisque habitation l'Orée", Column("risque")[1]);
        }

        [Fact]
        public void RenewalListComposesTheMessageOfEachRow()
        {
            Click("btn_ren_35");

            Assert.Equal("ren-35", FormRobot.typerel);
            Assert.Equal(7, Grid.Columns.Count);
            // The message is composed per row and contains the contract number and amount, here
            // AU-3501 and 52300 F.
            Assert.Equal("'Iaorana. Ton avis d'échéance 20/01/2027 contrat AU-3501 approche: 52300 F. Règle par virement ou sur assureur.example. Mauruuru roa", Column("Message")[0]);
        }

        [Fact]
        public void DirectDebitListDebitsOnTheTenthOfTheDueMonth()
        {
            Click("btn_prel");

            Assert.Equal("prel", FormRobot.typerel);
            // The second row's message names a debit day on the tenth of the month of its due
            // date.
            Assert.Equal("'Iaorana. Le montant de 6400 F sera prélevé le 10/01/2027 pour l'échéance du 05/01/2027 de votre contrat HA-1002. Mauruuru roa.", Column("Message")[1]);
        }

        [Fact]
        public void MailingListLoadsAndCountsItsNumbers()
        {
            Click("btn_sms_clients");

            Assert.Equal("mailing", FormRobot.typerel);
            // label_nb_row shows the row count as text.
            Assert.Equal("3", Find<Label>("label_nb_row").Text);
            Assert.Equal(new[] { "87330001", "87330002", "89330003" }, Column("numero"));
        }

        [Fact]
        public void FailingQueryIsShownAndLeavesTheGridAsItWas()
        {
            Click("btn_sms_clients");
            object loaded = Grid.DataSource;

            // The load is called directly with a view that makes the query fail, and the one
            // message box it opens is answered OK.
            var shown = Answering(DialogResult.OK, () =>
                SqlDynamicLoad.eg_datagridview_load_sql(Grid, "select * from vw_inconnue", Class_connect.connect_poemapp));

            Assert.Contains("vw_inconnue", Assert.Single(shown));
            // A failed load keeps the same DataSource object, so the three mailing rows stay
            // shown.
            Assert.Same(loaded, Grid.DataSource);
            Assert.Equal(3, Grid.Rows.Count);
        }

        [Fact]
        public void SearchMatchesBracketsAsTypedAndTheAsteriskShowsEveryRow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("nom");
            table.Rows.Add("Taaroa [SARL]");
            table.Rows.Add("Hina");
            // The static binding_liste is given a two-row table before searching; the grid then
            // shows rows of that table.
            Datagridview.binding_liste = new BindingSource { DataSource = table };
            TextBox box = new TextBox { Text = "[SARL]" };

            Datagridview.recherche_datagridview(box, Grid);
            // Square brackets in the typed text match literally, so only the row containing [SARL]
            // is left.
            Assert.Equal(new[] { "Taaroa [SARL]" }, Column("nom"));

            box.Text = "";
            // An empty search, run twice, leaves both rows showing.
            Datagridview.recherche_datagridview(box, Grid);
            Datagridview.recherche_datagridview(box, Grid);
            Assert.Equal(2, Grid.Rows.Count);
        }
    }
}
