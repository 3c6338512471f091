namespace DradaRia.SolvaVo
{
    /// <summary>
    /// The parts of the HTML reminder mail: its top, the middle for one unpaid premium, and its
    /// bottom.
    /// </summary>
    class Mail
    {
        public static string TopMail()
        {
            return "<html><head><meta charset=\"utf-8\"></head><body style=\"font-family: Arial, sans-serif; font-size: 14px;\">";
        }

        /// <summary>
        /// Tells the client of the unpaid premium of a contract, with the link to their web folder.
        /// </summary>
        public static string constructionMail(string contrat, string effet, string risque, string montant, string webdossier)
        {
            string text = "<p>Madame, Monsieur,</p>" +
                "<p>Sauf erreur de notre part, la prime de votre contrat <b>" + contrat + "</b> (" + risque + ")" +
                " à effet du " + effet + ", d'un montant de <b>" + montant + " F</b>, reste impayée à ce jour.</p>" +
                "<p>Nous vous remercions de bien vouloir la régler dès réception de ce message. Votre dossier est consultable en ligne : " +
                "<a href=\"" + webdossier + "\">" + webdossier + "</a></p>" +
                "<p>Si votre règlement a été effectué entre-temps, merci de ne pas tenir compte de ce message.</p>";
            return text;
        }

        public static string BottomMail()
        {
            return "<p>Cordialement,<br>Le service recouvrement</p></body></html>";
        }
    }
}
