namespace DradaRia
{
    partial class FormRobot
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRobot));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_no = new System.Windows.Forms.TextBox();
            this.txt_msg = new System.Windows.Forms.TextBox();
            this.btn_send = new System.Windows.Forms.Button();
            this.dgv_main = new System.Windows.Forms.DataGridView();
            this.btn_refresh_sms = new System.Windows.Forms.Button();
            this.btn_xls = new System.Windows.Forms.Button();
            this.btn_refresh_email = new System.Windows.Forms.Button();
            this.bouton_envoyer = new System.Windows.Forms.PictureBox();
            this.label_nb_row = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.mode_debug = new System.Windows.Forms.CheckBox();
            this.btn_ren_35 = new System.Windows.Forms.Button();
            this.btn_ren_15 = new System.Windows.Forms.Button();
            this.btn_prel = new System.Windows.Forms.Button();
            this.btn_ren_prel = new System.Windows.Forms.Button();
            this.btn_sms_clients = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_main)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bouton_envoyer)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Numéro";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(183, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Message";
            // 
            // txt_no
            // 
            this.txt_no.Location = new System.Drawing.Point(62, 23);
            this.txt_no.MaxLength = 8;
            this.txt_no.Name = "txt_no";
            this.txt_no.Size = new System.Drawing.Size(115, 20);
            this.txt_no.TabIndex = 2;
            // 
            // txt_msg
            // 
            this.txt_msg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_msg.Location = new System.Drawing.Point(239, 23);
            this.txt_msg.MaxLength = 155;
            this.txt_msg.Multiline = true;
            this.txt_msg.Name = "txt_msg";
            this.txt_msg.Size = new System.Drawing.Size(547, 43);
            this.txt_msg.TabIndex = 3;
            // 
            // btn_send
            // 
            this.btn_send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_send.Location = new System.Drawing.Point(792, 23);
            this.btn_send.Name = "btn_send";
            this.btn_send.Size = new System.Drawing.Size(75, 23);
            this.btn_send.TabIndex = 4;
            this.btn_send.Text = "Envoyer";
            this.btn_send.UseVisualStyleBackColor = true;
            this.btn_send.Click += new System.EventHandler(this.btn_send_Click);
            // 
            // dgv_main
            // 
            this.dgv_main.AllowUserToAddRows = false;
            this.dgv_main.AllowUserToDeleteRows = false;
            this.dgv_main.AllowUserToOrderColumns = true;
            this.dgv_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_main.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv_main.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_main.Location = new System.Drawing.Point(12, 145);
            this.dgv_main.Name = "dgv_main";
            this.dgv_main.Size = new System.Drawing.Size(855, 278);
            this.dgv_main.TabIndex = 5;
            // 
            // btn_refresh_sms
            // 
            this.btn_refresh_sms.Location = new System.Drawing.Point(12, 116);
            this.btn_refresh_sms.Name = "btn_refresh_sms";
            this.btn_refresh_sms.Size = new System.Drawing.Size(114, 23);
            this.btn_refresh_sms.TabIndex = 6;
            this.btn_refresh_sms.Text = "Actualiser SMS";
            this.btn_refresh_sms.UseVisualStyleBackColor = true;
            this.btn_refresh_sms.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // btn_xls
            // 
            this.btn_xls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_xls.Location = new System.Drawing.Point(792, 116);
            this.btn_xls.Name = "btn_xls";
            this.btn_xls.Size = new System.Drawing.Size(75, 23);
            this.btn_xls.TabIndex = 7;
            this.btn_xls.Text = "Excel";
            this.btn_xls.UseVisualStyleBackColor = true;
            this.btn_xls.Click += new System.EventHandler(this.btn_xls_Click);
            // 
            // btn_refresh_email
            // 
            this.btn_refresh_email.Location = new System.Drawing.Point(132, 116);
            this.btn_refresh_email.Name = "btn_refresh_email";
            this.btn_refresh_email.Size = new System.Drawing.Size(114, 23);
            this.btn_refresh_email.TabIndex = 9;
            this.btn_refresh_email.Text = "Actualiser Email";
            this.btn_refresh_email.UseVisualStyleBackColor = true;
            this.btn_refresh_email.Click += new System.EventHandler(this.btn_refresh_email_Click);
            // 
            // bouton_envoyer
            // 
            this.bouton_envoyer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bouton_envoyer.BackgroundImage = global::DradaRia.Properties.Resources.envelope;
            this.bouton_envoyer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bouton_envoyer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bouton_envoyer.Location = new System.Drawing.Point(817, 429);
            this.bouton_envoyer.Name = "bouton_envoyer";
            this.bouton_envoyer.Size = new System.Drawing.Size(50, 50);
            this.bouton_envoyer.TabIndex = 11;
            this.bouton_envoyer.TabStop = false;
            this.bouton_envoyer.Click += new System.EventHandler(this.bouton_envoyer_Click);
            // 
            // label_nb_row
            // 
            this.label_nb_row.AutoSize = true;
            this.label_nb_row.Location = new System.Drawing.Point(732, 454);
            this.label_nb_row.Name = "label_nb_row";
            this.label_nb_row.Size = new System.Drawing.Size(13, 13);
            this.label_nb_row.TabIndex = 12;
            this.label_nb_row.Text = "0";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(9, 466);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(51, 13);
            this.labelVersion.TabIndex = 13;
            this.labelVersion.Text = "Version : ";
            // 
            // mode_debug
            // 
            this.mode_debug.AutoSize = true;
            this.mode_debug.Location = new System.Drawing.Point(15, 79);
            this.mode_debug.Name = "mode_debug";
            this.mode_debug.Size = new System.Drawing.Size(119, 17);
            this.mode_debug.TabIndex = 14;
            this.mode_debug.Text = "Mode debug (top 2)";
            this.mode_debug.UseVisualStyleBackColor = true;
            // 
            // btn_ren_35
            // 
            this.btn_ren_35.Location = new System.Drawing.Point(252, 116);
            this.btn_ren_35.Name = "btn_ren_35";
            this.btn_ren_35.Size = new System.Drawing.Size(114, 23);
            this.btn_ren_35.TabIndex = 15;
            this.btn_ren_35.Text = "Actualiser REN-35";
            this.btn_ren_35.UseVisualStyleBackColor = true;
            this.btn_ren_35.Click += new System.EventHandler(this.btn_refresh_ren_35_Click);
            // 
            // btn_ren_15
            // 
            this.btn_ren_15.Location = new System.Drawing.Point(372, 116);
            this.btn_ren_15.Name = "btn_ren_15";
            this.btn_ren_15.Size = new System.Drawing.Size(114, 23);
            this.btn_ren_15.TabIndex = 16;
            this.btn_ren_15.Text = "Actualiser REN-15";
            this.btn_ren_15.UseVisualStyleBackColor = true;
            this.btn_ren_15.Click += new System.EventHandler(this.btn_refresh_ren_15_Click);
            // 
            // btn_prel
            // 
            this.btn_prel.Location = new System.Drawing.Point(612, 116);
            this.btn_prel.Name = "btn_prel";
            this.btn_prel.Size = new System.Drawing.Size(114, 23);
            this.btn_prel.TabIndex = 17;
            this.btn_prel.Text = "Actualiser Prel.";
            this.btn_prel.UseVisualStyleBackColor = true;
            this.btn_prel.Click += new System.EventHandler(this.btn_refresh_prel_Click);
            // 
            // btn_ren_prel
            // 
            this.btn_ren_prel.Location = new System.Drawing.Point(492, 116);
            this.btn_ren_prel.Name = "btn_ren_prel";
            this.btn_ren_prel.Size = new System.Drawing.Size(114, 23);
            this.btn_ren_prel.TabIndex = 18;
            this.btn_ren_prel.Text = "Actualiser REN Prel.";
            this.btn_ren_prel.UseVisualStyleBackColor = true;
            this.btn_ren_prel.Click += new System.EventHandler(this.btn_refresh_ren_prel_Click);
            // 
            // btn_sms_clients
            // 
            this.btn_sms_clients.Location = new System.Drawing.Point(612, 87);
            this.btn_sms_clients.Name = "btn_sms_clients";
            this.btn_sms_clients.Size = new System.Drawing.Size(114, 23);
            this.btn_sms_clients.TabIndex = 19;
            this.btn_sms_clients.Text = "Actualiser Mailing";
            this.btn_sms_clients.UseVisualStyleBackColor = true;
            this.btn_sms_clients.Click += new System.EventHandler(this.btn_sms_clients_Click);
            // 
            // FormRobot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(879, 484);
            this.Controls.Add(this.btn_sms_clients);
            this.Controls.Add(this.btn_ren_prel);
            this.Controls.Add(this.btn_prel);
            this.Controls.Add(this.btn_ren_15);
            this.Controls.Add(this.btn_ren_35);
            this.Controls.Add(this.mode_debug);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.label_nb_row);
            this.Controls.Add(this.bouton_envoyer);
            this.Controls.Add(this.btn_refresh_email);
            this.Controls.Add(this.btn_xls);
            this.Controls.Add(this.btn_refresh_sms);
            this.Controls.Add(this.dgv_main);
            this.Controls.Add(this.btn_send);
            this.Controls.Add(this.txt_msg);
            this.Controls.Add(this.txt_no);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormRobot";
            this.Text = "Robot Relances";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_main)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bouton_envoyer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_no;
        private System.Windows.Forms.TextBox txt_msg;
        private System.Windows.Forms.Button btn_send;
        private System.Windows.Forms.DataGridView dgv_main;
        private System.Windows.Forms.Button btn_refresh_sms;
        private System.Windows.Forms.Button btn_xls;
        private System.Windows.Forms.Button btn_refresh_email;
        private System.Windows.Forms.PictureBox bouton_envoyer;
        private System.Windows.Forms.Label label_nb_row;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.CheckBox mode_debug;
        private System.Windows.Forms.Button btn_ren_35;
        private System.Windows.Forms.Button btn_ren_15;
        private System.Windows.Forms.Button btn_prel;
        private System.Windows.Forms.Button btn_ren_prel;
        private System.Windows.Forms.Button btn_sms_clients;
    }
}
