/*
 * Builds T-SQL text and returns it for the caller to run. Values go in as quoted literals and
 * database names as bracketed identifiers, both through two private helpers. One builder resolves
 * an account's contract, client and entity, then lists that contract's receipts next to its down
 * payments. The other finds the account's client.
 */
using System;

namespace DradaRia.SolvaVo
{
    class Query
    {
        public static string fetchCompteQuittanceGetAssociate(string compte_Id, string database)
        {
            // The database name qualifies every table, so Compta gives [Compta].dbo.ca_comptes.
            string db = SqlIdentifier(database);
            // The first SELECT loads the account's contract, client and entity into batch
            // variables. If no row matches, they stay NULL, every later comparison fails, and the
            // result is empty. The main query keeps receipts with status DB whose cover has
            // already started, and style 103 formats their dates as dd/mm/yyyy. UNION ALL adds EF
            // down payments with negated amounts, and a down payment with no contract counts for
            // this one.
            string sql = @"DECLARE @contrat AS VARCHAR(16) ,@client_id AS INTEGER ,@entite_id AS VARCHAR(5) " +
            "SELECT @contrat = Ligq_Contrat ,@client_id = Lig_Client_id ,@entite_id = Lig_Entite_id " +
            "FROM " + db + ".dbo.ca_comptes_quittances " +
            "INNER JOIN " + db + ".dbo.ca_comptes ON lig_compte_id = Ligq_Compte_id " +
            "WHERE Ligq_Compte_id = " + SqlLiteral(compte_Id) + " " +
            "SELECT risque = isnull(Pol_FindKey,prd_intitule) " +
            ",contrat = ligq_contrat " +
            ",compagnie = cie.Adr_Nom " +
            ",effet = convert(VARCHAR(10),Ligq_DebutEffet,103) " +
            ",fineffet = convert(VARCHAR(10),Ligq_FinEffet,103) " +
            ",montant = Lig_Montant " +
            "FROM " + db + ".dbo.ca_comptes_quittances " +
            "INNER JOIN " + db + ".dbo.ca_comptes ON Lig_Compte_id = Ligq_Compte_id " +
            "INNER JOIN " + db + ".dbo.pp_contrats ON pol_contrat_id = ligq_contrat_id " +
            "INNER JOIN " + db + ".dbo.pa_produits ON Pol_Produit_id = Prd_Produit_id " +
            "INNER JOIN " + db + ".dbo.PG_Compagnies ON Cie_Compagnie_id = Pol_Cie_id " +
            "INNER JOIN " + db + ".dbo.pg_adresses cie ON cie.Adr_Adresse_id = Cie_Adresse_id " +
            "WHERE ligq_contrat = @contrat " +
            "AND Lig_Entite_id = @entite_id " +
            "AND Lig_Client_id = @client_id " +
            "AND ligq_statut_id = 'DB' " +
            "AND Ligq_DebutEffet < getdate() " +
            "UNION ALL " +
            "SELECT risque = 'Acompte' " +
            ",contrat = liga_contrat " +
            ",compagnie = '' " +
            ",effet = '' " +
            ",fineffet = '' " +
            ",montant = -Lig_Montant " +
            "FROM " + db + ".dbo.CA_Comptes_Acomptes " +
            "INNER JOIN " + db + ".dbo.ca_comptes ON Lig_Compte_id = Liga_Compte_id " +
            "WHERE isnull(liga_contrat,@contrat) = @contrat " +
            "AND Liga_Type = 'EF' " +
            "AND Lig_Entite_id = @entite_id " +
            "AND Lig_Client_id = @client_id";
            return sql;
        }
        public static string fetchClient(string compte_Id)
        {
            // vw_clients is unqualified, so it resolves in the connection's current database, and
            // top 1 returns at most one row.
            string text = "SELECT top 1 Cli_dossier_id,Adr_Prenom,Adr_Nom,Adr_Adresse1,Adr_Adresse2,Adr_Adresse3,Adr_Adresse4,Adr_CP_id,Adr_Ville FROM " +
                " vw_clients WHERE exists(SELECT 1 FROM WINPASS_PCC.dbo.ca_comptes WHERE lig_client_id = cli_client_id " +
                "AND lig_compte_Id = " + SqlLiteral(compte_Id) + ")";
            return text;
        }
        private static string SqlLiteral(string value)
        {
            // Doubles embedded quotes and turns null into an empty literal, so O'Neil becomes
            // 'O''Neil'.
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
        private static string SqlIdentifier(string name)
        {
            // Doubles closing brackets, so a]b becomes [a]]b].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
    }
}
