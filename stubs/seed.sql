-- Seed of the SQL Server stand-in (tds_server.py): the reminder lists behind the views that
-- FormRobot loads, and one table per stored procedure that records each send. Each reminder view
-- leaves out the rows that its procedure has recorded.

CREATE TABLE relances_sms (compte_id INT, client_id INT, message NVARCHAR(160), mobile VARCHAR(8), action VARCHAR(20));
INSERT INTO relances_sms VALUES
 (101, 5001, 'Ia ora na, votre prime du contrat AU-1001 reste impayée. Merci de la régler.', '87111101', 'RELANCE_1'),
 (102, 5002, 'Ia ora na, votre prime du contrat HA-2002 n''est pas réglée à ce jour.', '87111102', 'RELANCE_EN_RETARD'),
 (103, 5003, 'Dernier rappel : la prime du contrat SA-3003 est impayée.', '89111103', 'RELANCE_2');

CREATE TABLE relances_email (compte_id INT, client_id INT, effet VARCHAR(10), montant FLOAT, action VARCHAR(20),
 contrat VARCHAR(16), risque NVARCHAR(60), email VARCHAR(80), web_dossier VARCHAR(120));
INSERT INTO relances_email VALUES
 (201, 6001, '01/11/2026', 45200, 'RELANCE_1', 'AU-4001', 'Automobile', 'teva.client@example.com', 'https://assureur.example/dossier/6001'),
 (202, 6002, '15/10/2026', 18750.5, 'RELANCE_EN_RETARD', 'HA-4002', 'Multirisque habitation l''Orée', 'moana.client@example.com', 'https://assureur.example/dossier/6002'),
 (203, 6003, '01/09/2026', 9900, 'RELANCE_2', 'SA-4003', 'Santé', 'hina.client@example.com', 'https://assureur.example/dossier/6003');

CREATE TABLE renouvellements (id INTEGER PRIMARY KEY, liste INT, client NVARCHAR(60), contrat VARCHAR(16),
 echeance DATETIME, montant FLOAT, mobile VARCHAR(8));
INSERT INTO renouvellements (liste, client, contrat, echeance, montant, mobile) VALUES
 (35, 'Teva Tehei', 'AU-3501', '2027-01-20', 52300, '87223501'),
 (35, 'Hinano d''Arcy', 'HA-3502', '2027-01-05', 31000, '87223502'),
 (35, 'Moana Raapoto', 'SA-3503', '2027-01-28', 12500, '89223503'),
 (15, 'Vaea Tama', 'AU-1501', '2026-12-28', 48000, '87221501'),
 (15, 'Heiarii O''Connor', 'HA-1502', '2026-12-30', 27500, '87221502'),
 (15, 'Tiare Mai', 'SA-1503', '2027-01-02', 15600, '89221503'),
 (10, 'Manu Teriitahi', 'AU-1001', '2027-01-25', 8200, '87221001'),
 (10, 'Poehere Lee', 'HA-1002', '2027-01-05', 6400, '87221002'),
 (10, 'Rava D''Souza', 'SA-1003', '2027-02-14', 3900, '89221003'),
 (12, 'Tehani Wong', 'AU-1201', '2026-12-29', 60500, '87221201'),
 (12, 'Mareva L''Hôte', 'HA-1202', '2027-01-03', 24800, '87221202'),
 (12, 'Toa Flores', 'SA-1203', '2026-12-31', 11300, '89221203');

CREATE TABLE clients_sms (numero VARCHAR(8));
INSERT INTO clients_sms VALUES ('87330001'), ('87330002'), ('89330003');

CREATE TABLE sp_relances_sms (compte_id INT, "user" VARCHAR(20), mobile VARCHAR(8), message NVARCHAR(500),
 sms_id VARCHAR(20), stop INT, no_relance INT, recorded DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE sp_relances_email (compte_id INT, "user" VARCHAR(20), email VARCHAR(80), message NVARCHAR(4000),
 stop INT, no_relance INT, recorded DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE sp_relance_renouvellement (type INT, "user" VARCHAR(20), contrat VARCHAR(16), montant VARCHAR(20),
 mobile VARCHAR(8), message NVARCHAR(500), message_id VARCHAR(20), sms INT, echeance VARCHAR(30),
 recorded DATETIME DEFAULT CURRENT_TIMESTAMP);

CREATE VIEW vw_relances_autosent_sms AS
 SELECT compte_id, client_id, message, mobile, action FROM relances_sms r
 WHERE NOT EXISTS (SELECT 1 FROM sp_relances_sms s WHERE s.compte_id = r.compte_id AND s.mobile = r.mobile);
CREATE VIEW vw_relances_autosent_email AS
 SELECT compte_id, client_id, effet, montant, action, contrat, risque, email, web_dossier FROM relances_email r
 WHERE NOT EXISTS (SELECT 1 FROM sp_relances_email s WHERE s.compte_id = r.compte_id AND s.email = r.email);
CREATE VIEW vw_renouvellement_35 AS
 SELECT id, client, contrat, echeance, montant, mobile FROM renouvellements r WHERE liste = 35
 AND NOT EXISTS (SELECT 1 FROM sp_relance_renouvellement s WHERE s.type = 35 AND s.contrat = r.contrat);
CREATE VIEW vw_renouvellement_15 AS
 SELECT id, client, contrat, echeance, montant, mobile FROM renouvellements r WHERE liste = 15
 AND NOT EXISTS (SELECT 1 FROM sp_relance_renouvellement s WHERE s.type = 15 AND s.contrat = r.contrat);
CREATE VIEW vw_renouvellement_prel AS
 SELECT id, client, contrat, echeance, montant, mobile FROM renouvellements r WHERE liste = 10
 AND NOT EXISTS (SELECT 1 FROM sp_relance_renouvellement s WHERE s.type = 10 AND s.contrat = r.contrat);
CREATE VIEW vw_renouvellement_15_prel AS
 SELECT id, client, contrat, echeance, montant, mobile FROM renouvellements r WHERE liste = 12
 AND NOT EXISTS (SELECT 1 FROM sp_relance_renouvellement s WHERE s.type = 12 AND s.contrat = r.contrat);
CREATE VIEW vw_clients_sms_mailing AS SELECT numero FROM clients_sms;
