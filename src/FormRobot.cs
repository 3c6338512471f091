/*
 * Loads reminder lists from database views into one grid and sends them row by row as SMS or
 * e-mail. Each refresh button fills dgv_main from its view and sets the static typerel, and the
 * picture button reads typerel to choose a sending loop. Each loop takes the first grid row, reads
 * its cells, deletes its data row so it leaves the grid, sends, and scans again until no row
 * remains. The reminder loops log each send that succeeds through a stored procedure, while SMS go
 * to HTTP endpoints from the app settings and e-mail goes out by SMTP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradaRia.SolvaVo;
using DradaRia.Properties;

namespace DradaRia
{
    public partial class FormRobot : Form
    {
        /// <summary>
        /// Static, so every instance shares it. Each refresh sets it to "sms", "email", "ren-35",
        /// "ren15", "prel", "ren_prel" or "mailing". It starts as null, and then the send button
        /// falls through to the mailing branch.
        /// </summary>
        public static string typerel;

        public FormRobot()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends the typed number and text straight to the gateway with empty account, client and
        /// action fields. Only the "ERROR" marker counts as a failure; any other return is the
        /// message id parsed from the gateway reply.
        /// </summary>
        private void btn_send_Click(object sender, EventArgs e)
        {
            string messageId = send_sms_direct("", "", txt_no.Text, txt_msg.Text, "");
            if (messageId != "ERROR")
            {
                MessageBox.Show("Message envoyé au " + txt_no.Text);
            }
            else
            {
                MessageBox.Show("Message non envoyé au " + txt_no.Text);
            }
            
        }
        /// <summary>
        /// Posts the pairs as a form-encoded body and returns the raw response bytes; send_sms
        /// ignores them. Transport errors surface as WebException, which mailingsms catches.
        /// </summary>
        public static byte[] Post(string uri, System.Collections.Specialized.NameValueCollection pairs)
        {
            using (WebClient client = new WebClient())
            {
                return client.UploadValues(uri, pairs);
            }
        }

        /// <summary>
        /// Waits synchronously for the POST response and then reads its body as text.
        /// send_sms_direct blocks on .Result, so any failure reaches it wrapped in an
        /// AggregateException.
        /// </summary>
        public static async Task<string> PostSmsAsync(string uri, KeyValuePair<string, string>[] data)
        {
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = client.PostAsync(uri, new FormUrlEncodedContent(data)).GetAwaiter().GetResult())
            {
                return await response.Content.ReadAsStringAsync();
            }
        }

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a quoted SQL literal, for example
        /// "l'avis" becomes "l''avis". Null becomes an empty string.
        /// </summary>
        private static string sql_quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void btn_refresh_Click(object sender, EventArgs e)
        {
            refresh_data_sms();
            // The picture on the send button shows which list is loaded, and so which loop it will
            // run.
            bouton_envoyer.BackgroundImage = Resources.message;

        }
        /// <summary>
        /// Clears the binding before the reload so the grid rebuilds its columns from the new
        /// result. With the debug box ticked only two rows load, which keeps a test send small.
        /// typerel is set after the load so the send button runs runallsms.
        /// </summary>
        private void refresh_data_sms()
        {

            Cursor.Current = Cursors.WaitCursor;

            string sql = "";
            dgv_main.DataSource = null;

            if (mode_debug.Checked == true)
            {
                sql = "select top 2 * from vw_relances_autosent_sms";
            }
            else
            {
                sql = "select * from vw_relances_autosent_sms";
            }

            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);
            typerel = "sms";

            Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// Same steps as refresh_data_sms, but for the e-mail view. It sets typerel to "email" so
        /// the send button runs runallemail.
        /// </summary>
        private void refresh_data_email()
        {

            Cursor.Current = Cursors.WaitCursor;

            string sql = "";
            dgv_main.DataSource = null;

            if (mode_debug.Checked == true)
            {
                sql = "select top 2 * from vw_relances_autosent_email";
            }
            else
            {
                sql = "select * from vw_relances_autosent_email";
            }

            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);
            typerel = "email";

            Cursor.Current = Cursors.Default;

        }
        private void btn_xls_Click(object sender, EventArgs e)
        {
            // Exports whatever the grid holds at the moment, including the computed Message column
            // after a renewal load.
            Datagridview.eg_export_dgv_toxls(dgv_main);

        }
        /// <summary>
        /// Posts one mailing SMS to the URI in the app setting uri_relance_post_sms, with User
        /// fixed to "Robot". It returns nothing, so only an exception tells the caller that the
        /// send failed.
        /// </summary>
        private void send_sms(string compte_id, string client_id, string numero, string message, string action)
        {
            string uri = System.Configuration.ConfigurationManager.AppSettings["uri_relance_post_sms"];
            Post(uri, new System.Collections.Specialized.NameValueCollection() {
                    { "action", action },
                    { "mobile", numero},
                    { "message", message},
                    { "compte_id", compte_id},
                    { "client_id", client_id},
                    { "User" , "Robot"}});


        }
        /// <summary>
        /// Returns the gateway message id, or "ERROR" when the reply lacks either marker.
        /// </summary>
        private static string send_sms_direct(string compte_id, string client_id, string numero, string message, string action)
        {
            string nomsg = "";

            string url_sms = System.Configuration.ConfigurationManager.AppSettings["url_sms"];

            const string start = "MsgId=";
            const string end = "NbSMS";

            // The destination is the typed number with 689 put in front, so an 8-digit entry
            // (txt_no allows at most 8 characters) becomes an 11-digit DA.
            KeyValuePair<string, string>[] data = {
                    new KeyValuePair<string,string>
                    ("DA", "689"+ numero),
                    new KeyValuePair<string,string>
                    ("Content", message),
                    new KeyValuePair<string,string>
                    ("SOA", "ASSUREUR"),
                    new KeyValuePair<string,string>
                    ("Flags", "3"),
                    new KeyValuePair<string,string>
                    ("UserName", "SMS_USERNAME"),
                    new KeyValuePair<string,string>
                    ("Password", "SMS_PASSWORD")

            };

            // Blocks the UI thread until the gateway answers. A gateway that can't be reached
            // gives an empty answer.
            string response = "";
            try
            {
                response = PostSmsAsync(url_sms, data).Result;
            }
            catch (AggregateException)
            {

            }

            // Both markers are searched in the whole reply, and the id lies between them.
            int iStartIdx = response.IndexOf(start);

            int iEndIdx = response.IndexOf(end);

            if (iStartIdx != -1 && iEndIdx != -1)
            {
                // The length is the gap between the markers minus 11, which drops the 6-character
                // "MsgId=" prefix and the 5 characters just before "NbSMS". With the markers at 0
                // and 20, it takes 9 characters starting at index 6.
                nomsg = response.Substring(iStartIdx + start.Length, iEndIdx - iStartIdx - 11);
                // Removes any HTML line break the gateway left inside the id.
                nomsg = nomsg.Replace("<br>", "");
            }
            else
            {
                // Callers compare against this exact string to tell a failed send; an empty reply
                // also ends here because neither marker is found.
                nomsg = "ERROR";
            }

            return nomsg;
        }
        /// <summary>
        /// Builds an HTML reminder mail and sends it at once. Any SMTP or address error is thrown
        /// out to runallemail, which shows it.
        /// </summary>
        private void send_email_direct(string compte_id, string client_id, string email, string contrat, string risque, string effet, string montant, string webdossier, string action)
        {

            // The body is the header, the contract-specific middle and the footer, joined in that
            // order.
            string message = SolvaVo.Mail.TopMail();

            message += SolvaVo.Mail.constructionMail(contrat, effet, risque, montant, webdossier);

            message += SolvaVo.Mail.BottomMail();



            // Port 587 with EnableSsl set means the client upgrades the connection with STARTTLS
            // before it logs in.
            System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["smtp_host"], 587);

            client.EnableSsl = true;

            System.Net.Mail.MailAddress from = new System.Net.Mail.MailAddress("info@assureur.example");

            System.Net.Mail.MailAddress to = new System.Net.Mail.MailAddress(email);

            System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage(from, to);

            mail.Body = message;

            mail.Subject = "Relance d'impayé";

            mail.IsBodyHtml = true;

            System.Net.NetworkCredential credential = new System.Net.NetworkCredential("noreply-pf@assureur.example", "SMTP_PASSWORD");

            client.Credentials = credential;

            client.Send(mail);
            mail.Dispose();
            client.Dispose();


        }
        /// <summary>
        /// Sends every row of the e-mail view, one per pass, and logs each sent mail.
        /// </summary>
        private void runallemail()
        {
            bool restart;
            do
            {
                restart = false;
                // Deleting the data row changes dgv_main.Rows, so each pass handles only the first
                // row, breaks and starts a new scan. The loop ends when a pass finds no rows and
                // restart stays false.
                foreach (DataGridViewRow row in dgv_main.Rows)
                {

                    try
                    {
                        string compte_id = "";
                        string client_id = "";
                        string effet = "";
                        string montant = "";
                        string action = "";
                        string contrat = "";
                        string risque = "";
                        string email = "";
                        string webdossier = "";
                        int no_relance = 0;
                        int stop = 0;

                        // Columns are read by name from the e-mail view. A missing column or a
                        // null cell throws into the catch below.
                        compte_id = row.Cells["compte_id"].Value.ToString();
                        client_id = row.Cells["client_id"].Value.ToString();
                        effet = row.Cells["effet"].Value.ToString();
                        montant = row.Cells["montant"].Value.ToString();
                        action = row.Cells["action"].Value.ToString();
                        contrat = row.Cells["contrat"].Value.ToString();
                        risque = row.Cells["risque"].Value.ToString();
                        email = row.Cells["email"].Value.ToString();
                        webdossier= row.Cells["web_dossier"].Value.ToString();

                        // The row leaves the grid before the mail is sent, so a row is never sent
                        // twice, even when the send fails. A failed send is shown and the run goes
                        // on with the remaining rows.
                        ((System.Data.DataRowView)row.DataBoundItem).Row.Delete();

                        send_email_direct(compte_id, client_id, email, contrat, risque, effet, montant, webdossier,action);


                        // RELANCE_1 and RELANCE_EN_RETARD count as the first reminder; any other
                        // action is logged as the second.
                        if (action == "RELANCE_1" || action == "RELANCE_EN_RETARD")
                        {
                            no_relance = 1;
                        }
                        else
                        {
                            no_relance = 2;
                        }


                        // Only the middle part of the mail is logged, not the header and footer.
                        // Apostrophes in it become spaces rather than being doubled, so
                        // "d'échéance" is stored as "d échéance".
                        string message = SolvaVo.Mail.constructionMail(contrat, effet, risque, montant, webdossier);
                        string cmd = "sp_relances_email @compte_id = '" + sql_quote(compte_id) + "',@user = 'Robot',@email = '" + sql_quote(email) + "',@message = '" + message.Replace("'", " ") + "',@stop = " + stop.ToString() + ",@no_relance = " + no_relance.ToString();
                        // Runs only after the send returned, so a failed mail is never logged.
                        SqlDynamicLoad.CreateCommand(cmd, Class_connect.connect_poemapp);

                        restart = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Erreur lors de l'envoi du mail : " + ex.Message);
                        restart = true;
                        break;
                    }

                }
            } while (restart);
        }

        /// <summary>
        /// Sends every row of the SMS view, one per pass, and logs each SMS the gateway accepts.
        /// </summary>
        private void runallsms()
        {
            bool restart;
            do
            {
                restart = false;
                foreach (DataGridViewRow row in dgv_main.Rows)
                {

                    try
                    {
                        int stop = 0;
                        int no_relance;
                        // Cells are read by position, so the view must return account, client,
                        // message text, mobile and action in that order.
                        string compte_id = row.Cells[0].Value.ToString();
                        string client_id = row.Cells[1].Value.ToString();
                        string message = row.Cells[2].Value.ToString();
                        string monsms = row.Cells[3].Value.ToString();
                        string action = row.Cells[4].Value.ToString();
                        ((System.Data.DataRowView)row.DataBoundItem).Row.Delete();

                        if (action == "RELANCE_1" || action == "RELANCE_EN_RETARD")
                        {
                            no_relance = 1;
                        }
                        else
                        {
                            no_relance = 2;
                        }

                        string messageId = send_sms_direct(compte_id, client_id, monsms, message, action);
                        // A rejected SMS is reported and not logged, and since its row is already
                        // gone it is not tried again.
                        if (messageId == "ERROR")
                        {
                            MessageBox.Show("Le message pour le client " + client_id + " n'a pas pu être envoyé!");
                        }
                        else
                        {
                            // The gateway id is stored with the log so the SMS can later be traced
                            // on the gateway side.
                            string cmd = "sp_relances_sms @compte_id = '" + sql_quote(compte_id) + "',@user = 'Robot',@mobile = '" + sql_quote(monsms) + "',@message = '" + message.Replace("'", " ") + "',@sms_id = '" + sql_quote(messageId) + "',@stop = " + stop.ToString() + ",@no_relance = " + no_relance.ToString();
                            SqlDynamicLoad.CreateCommand(cmd, Class_connect.connect_poemapp);
                        }

                        restart = true;
                        break;


                    }
                    catch
                    {

                    }

                }
            } while (restart);

        }

        /// <summary>
        /// Sends the one typed text to every loaded number, after the user confirms.
        /// </summary>
        private void mailingsms()
        {
            string message = txt_msg.Text;
            if (message == "")
            {
                MessageBox.Show("vous devez saisir un message !");
                return;
            }

            // The count shown is the number of grid rows at the moment the user clicks.
            DialogResult dialogResult = MessageBox.Show("Vous vous apprétez a envoyer " + dgv_main.Rows.Count.ToString() + " ligne ", "Some Title", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {

                bool restart;
                do
                {
                    restart = false;
                    foreach (DataGridViewRow row in dgv_main.Rows)
                    {

                        try
                        {

                            // Only the numero column is used; the message is the same text for
                            // every row.
                            string monsms = row.Cells["numero"].Value.ToString();
                            ((System.Data.DataRowView)row.DataBoundItem).Row.Delete();
                            send_sms("", "", monsms, message, "");
                            restart = true;
                            break;

                        }
                        catch (WebException ex)
                        {
                            // A transport error is shown and the run goes on, since the failed row
                            // has already been removed. Any other exception is swallowed by the
                            // next catch, and the scan moves to the following row.
                            MessageBox.Show("Erreur lors de l'envoi du SMS : " + ex.Message);
                            restart = true;
                            break;
                        }
                        catch
                        {

                        }


                    }
                } while (restart);

            }
            else if (dialogResult == DialogResult.No)
            {
                return;
            }
        }

        private void btn_refresh_email_Click(object sender, EventArgs e)
        {
            refresh_data_email();
            bouton_envoyer.BackgroundImage = Resources.envelope;

        }

        /// <summary>
        /// All four renewal kinds share runallren, which reads typerel again to choose its log type
        /// code. Any other value, null and "mailing" included, runs mailingsms.
        /// </summary>
        private void bouton_envoyer_Click(object sender, EventArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;

            if (typerel == "sms")
            {
                runallsms();
            }
            else if (typerel == "email")
            {
                runallemail();
            }
            else if (typerel == "ren-35")
            {
                runallren();
            }
            else if (typerel == "ren15")
            {
                runallren();
            }
            else if (typerel == "prel")
            {
                runallren();
            }
            else if (typerel == "ren_prel")
            {
                runallren();
            }
            else
            {
                mailingsms();
            }


            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Loads the mailing list with no debug limit, and unlike the other loads it updates the
        /// row count label.
        /// </summary>
        private void btn_sms_clients_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            string sql = "";
            dgv_main.DataSource = null;
            sql = "select * from vw_clients_sms_mailing";


            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);
            typerel = "mailing";

            Cursor.Current = Cursors.Default;

            label_nb_row.Text = dgv_main.Rows.Count.ToString();
            bouton_envoyer.BackgroundImage = Resources.message;

        }

        private void btn_refresh_ren_35_Click(object sender, EventArgs e)
        {
            // Removes the unbound Message column that an earlier renewal load added, so the
            // refresh can add it again without a duplicate name.
            dgv_main.Columns.Clear();
            refresh_data_ren_35();
            bouton_envoyer.BackgroundImage = Resources.relance35;

        }
        /// <summary>
        /// Loads renewals due in 35 days, or one row in debug mode, then writes each SMS text into
        /// an added Message column.
        /// </summary>
        private void refresh_data_ren_35()
        {
            Cursor.Current = Cursors.WaitCursor;
            string sql = "";
            dgv_main.DataSource = null;

            if (mode_debug.Checked == true)
            {
                sql = "select top 1 * from vw_renouvellement_35";
            }
            else
            {
                sql = "select * from vw_renouvellement_35";
            }

            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);



            // The column is unbound, so its values live only in the grid, and runallren reads them
            // back from there.
            dgv_main.Columns.Add("Message", "Message");
            dgv_main.Columns["Message"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv_main.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            foreach (DataGridViewRow row in dgv_main.Rows)
            {
                // The dd/MM/yyyy format only applies when Echeance holds a DateTime; a string
                // value is inserted as it is, and so is Montant.
                string message = String.Format("'Iaorana. Ton avis d'échéance {0:dd/MM/yyyy} contrat {1} approche: {2} F. Règle par virement ou sur assureur.example. Mauruuru roa",  row.Cells["Echeance"].Value, row.Cells["Contrat"].Value, row.Cells["Montant"].Value);
                row.Cells["Message"].Value = message;
                
            }

            typerel = "ren-35";
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Sends the precomputed Message of every renewal row and logs each accepted SMS with a
        /// numeric type taken from typerel.
        /// </summary>
        private void runallren()
        {
            bool restart;
            do
            {
                restart = false;
                foreach (DataGridViewRow row in dgv_main.Rows)
                {

                    try
                    {
                        // The codes are 15 for ren15, 35 for ren-35, 10 for prel and 12 for
                        // ren_prel. Any other typerel leaves 0.
                        int type = 0;

                        if (typerel == "ren15")
                        {
                            type = 15;
                        }
                        else if (typerel == "ren-35")
                        {
                            type = 35;
                        }
                        else if (typerel == "prel")
                        {
                            type = 10;
                        }
                        else if (typerel == "ren_prel")
                        {
                            type = 12;
                        }


                        // Cells are read by position from 1 to 6. Index 6 is taken as the message,
                        // which is the added Message column only when the view returns exactly six
                        // columns.
                        string client = row.Cells[1].Value.ToString();
                        string contrat_code = row.Cells[2].Value.ToString();
                        string echeance = row.Cells[3].Value.ToString();
                        // A decimal comma becomes a point before logging, so "12500,50" is stored
                        // as "12500.50".
                        string montant = row.Cells[4].Value.ToString().Replace(",", ".");
                        string mobile = row.Cells[5].Value.ToString();
                        string mess = row.Cells[6].Value.ToString();

                        ((System.Data.DataRowView)row.DataBoundItem).Row.Delete();
                        string messageId = send_sms_direct("", "", mobile, mess, "");
                        if (messageId == "ERROR")
                        {
                            // The failure is reported, nothing is logged, and the scan restarts
                            // with the next row, because this one is already deleted.
                            MessageBox.Show("Le message pour le client " + client + " n'a pas pu être envoyé!");
                            restart = true;
                            break;
                        }
                        else
                        {

                            // @sms = 1 marks the reminder as sent by SMS. Every text value except
                            // the message goes through sql_quote.
                            string cmd = "sp_relance_renouvellement " +
                                " @type = " + type.ToString() +
                                ",@user = 'Robot'" +
                                ",@contrat = '" + sql_quote(contrat_code) + "'" +
                                ",@montant = '" + sql_quote(montant) + "'" +
                                ",@mobile = '" + sql_quote(mobile) +"'" +
                                ",@message = '" + mess.Replace("'", " ") + "'" +
                                ",@message_id = '" + sql_quote(messageId) + "' " +
                                ",@sms = 1 " +
                                ",@echeance = '" + sql_quote(echeance) + "'";

                            SqlDynamicLoad.CreateCommand(cmd, Class_connect.connect_poemapp);
                            restart = true;
                            break;

                        }
                    }
                    catch
                    {

                    }
                }
            } while (restart);
        }

        /// <summary>
        /// Same steps as the 35-day refresh, but for the 15-day view and with its own icon.
        /// </summary>
        private void btn_refresh_ren_15_Click(object sender, EventArgs e)
        {
            dgv_main.Columns.Clear();
            refresh_data_ren_15();
            bouton_envoyer.BackgroundImage = Resources.relance15;

        }
        /// <summary>
        /// Same as refresh_data_ren_35, but reads vw_renouvellement_15 and sets typerel to "ren15".
        /// </summary>
        private void refresh_data_ren_15()
        {
            Cursor.Current = Cursors.WaitCursor;
            string sql = "";
            dgv_main.DataSource = null;

            if (mode_debug.Checked == true)
            {
                sql = "select top 1 * from vw_renouvellement_15";
            }
            else
            {
                sql = "select * from vw_renouvellement_15";
            }

            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);

            dgv_main.Columns.Add("Message", "Message");
            dgv_main.Columns["Message"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv_main.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            foreach (DataGridViewRow row in dgv_main.Rows)
            {
                string message = String.Format("'Iaorana. Ton avis d'échéance {0:dd/MM/yyyy} contrat {1} approche: {2} F. Règle par virement ou sur assureur.example. Mauruuru roa", row.Cells["Echeance"].Value, row.Cells["Contrat"].Value, row.Cells["Montant"].Value);
                row.Cells["Message"].Value = message;
            }


            typerel = "ren15";
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Loads direct-debit renewals and writes each row's SMS text, which includes the planned
        /// debit date.
        /// </summary>
        private void refresh_data_prel()
        {
            Cursor.Current = Cursors.WaitCursor;
            string sql = "";
            dgv_main.DataSource = null;

            if (mode_debug.Checked == true)
            {
                sql = "select top 1 * from vw_renouvellement_prel";
            }
            else
            {
                sql = "select * from vw_renouvellement_prel";
            }

            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);

            dgv_main.Columns.Add("Message", "Message");
            dgv_main.Columns["Message"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv_main.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            foreach (DataGridViewRow row in dgv_main.Rows)
            {
                string message = "";
                // pretends le 10 du mois pour message
                DateTime echeance = Convert.ToDateTime(row.Cells["Echeance"].Value);
                // The debit date is always the 10th of the due month. A due date on the 25th gives
                // the 10th of that month, and a due date on the 5th gives a debit five days later.
                DateTime prevu = new DateTime(echeance.Year, echeance.Month, 10);
                message = String.Format("'Iaorana. Le montant de {0} F sera prélevé le {1:dd/MM/yyyy} pour l'échéance du {2:dd/MM/yyyy} de votre contrat {3}. Mauruuru roa.", row.Cells["Montant"].Value, prevu, row.Cells["Echeance"].Value, row.Cells["Contrat"].Value);

                row.Cells["Message"].Value = message;
            }


            typerel = "prel";

            Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// Clears the columns first for the same reason as the other renewal refreshes.
        /// </summary>
        private void btn_refresh_prel_Click(object sender, EventArgs e)
        {
            dgv_main.Columns.Clear();
            refresh_data_prel();
            bouton_envoyer.BackgroundImage = Resources.prelevement;
        }
        /// <summary>
        /// Like the other renewal loads, but the text has no amount and states a monthly debit on
        /// the 10th.
        /// </summary>
        private void refresh_data_ren_prel()
        {
            Cursor.Current = Cursors.WaitCursor;
            string sql = "";
            dgv_main.DataSource = null;

            if (mode_debug.Checked == true)
            {
                sql = "select top 1 * from [vw_renouvellement_15_prel]";
            }
            else
            {
                sql = "select * from [vw_renouvellement_15_prel]";
            }

            SqlDynamicLoad.eg_datagridview_load_sql(dgv_main, sql, Class_connect.connect_poemapp);

            dgv_main.Columns.Add("Message", "Message");
            dgv_main.Columns["Message"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv_main.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

            foreach (DataGridViewRow row in dgv_main.Rows)
            {
                string message = "";
                message = String.Format("'Iaorana. Ton avis d'échéance {0:dd/MM/yyyy} contrat {1} est prêt : prélèvements mensuels chaque 10 du mois. Mauruuru.", row.Cells["Echeance"].Value, row.Cells["Contrat"].Value );

                row.Cells["Message"].Value = message;
            }


            // This is a separate typerel from prel, so runallren logs these rows with type 12.
            typerel = "ren_prel";

            Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// Uses the same icon as the direct-debit list, so the icon alone does not tell which of
        /// the two lists is loaded.
        /// </summary>
        private void btn_refresh_ren_prel_Click(object sender, EventArgs e)
        {
            dgv_main.Columns.Clear();
            refresh_data_ren_prel();
            bouton_envoyer.BackgroundImage = Resources.prelevement;
        }
    }

}
