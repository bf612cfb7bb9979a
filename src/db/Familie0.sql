-- Demo-Datenbank: Schema und eine kleine Beispielfamilie (Zentrale Person 160).
-- Der Build macht daraus mit sqlite3 die Datei Familie0.mdb, die FamilieSettings sucht.
-- INT liefert Int32, SMALLINT Int16 (so wie die Seiten casten); Zahlen 0 und Texte '' als Vorgabe wie in Jet.

CREATE TABLE tblPerson (
	lPerson INT PRIMARY KEY,
	sNachname TEXT DEFAULT '',
	sVorname TEXT DEFAULT '',
	sTitel TEXT DEFAULT '',
	sGebNachname TEXT DEFAULT '',
	iGeschlecht SMALLINT DEFAULT 0,
	lVater INT DEFAULT 0,
	lMutter INT DEFAULT 0,
	dtmGeburtstag DATETIME,
	sGeburtsort TEXT DEFAULT '',
	dtmSterbetag DATETIME,
	sSterbeort TEXT DEFAULT ''
);

CREATE TABLE tblPartner (
	lMann INT DEFAULT 0,
	lFrau INT DEFAULT 0,
	dtmVon DATETIME,
	sOrtVon TEXT DEFAULT '',
	dtmBis DATETIME
);

CREATE TABLE tblAdresse (
	lAdresse INT PRIMARY KEY,
	sStraßeNr TEXT DEFAULT '',
	lPLZ INT DEFAULT 0,
	sOrt TEXT DEFAULT '',
	sLand TEXT DEFAULT '',
	sTelefon TEXT DEFAULT ''
);

CREATE TABLE tblWohnort (
	lPerson INT DEFAULT 0,
	lAdresse INT DEFAULT 0,
	dtmVon DATETIME,
	dtmBis DATETIME
);

CREATE TABLE tblEreignis (
	lPerson INT DEFAULT 0,
	dtmVon DATETIME,
	dtmBis DATETIME,
	sEreignis TEXT DEFAULT '',
	memText TEXT DEFAULT ''
);

INSERT INTO tblPerson (lPerson, sNachname, sVorname, sTitel, sGebNachname, iGeschlecht, lVater, lMutter, dtmGeburtstag, sGeburtsort, dtmSterbetag, sSterbeort) VALUES
	(150, 'Nachname01', 'Anton', '', 'Nachname01', 1, 0, 0, '1858-04-02', 'Wien', '1931-12-24', 'Wien'),
	(151, 'Nachname01', 'Johann', 'Dr.', 'Nachname01', 1, 150, 0, '1889-03-12', 'Wien', '1960-11-02', 'Wien'),
	(152, 'Nachname01', 'Maria', '', 'Nachname03', 2, 0, 0, '1893-07-21', 'Linz', '1972-01-30', 'Wien'),
	(153, 'Nachname02', 'Karl', '', 'Nachname02', 1, 0, 0, '1890-10-05', 'Brünn', '1965-05-16', 'Graz'),
	(154, 'Nachname02', 'Anna', '', 'Gruber', 2, 0, 0, '1896-08-08', 'Brünn', NULL, ''),
	(155, 'Nachname01', 'Franz', 'Ing.', 'Nachname01', 1, 151, 152, '1920-05-04', 'Wien', '1990-01-17', 'Wien'),
	(156, 'Nachname01', 'Hilde', '', 'Nachname02', 2, 153, 154, '1924-02-11', 'Brünn', '2001-09-03', 'Wien'),
	(157, 'Nachname04', 'Eva', '', '?', 2, 0, 0, '1930-12-01', '', NULL, ''),
	(158, 'Gruber', 'Gerda', '', 'Nachname01', 2, 155, 156, '1950-09-14', 'Wien', NULL, ''),
	(159, 'Nachname01', 'Paul', '', 'Nachname01', 1, 155, 157, '1958-03-27', 'Graz', NULL, ''),
	(160, 'Nachname01', 'Peter', 'Dipl.-Ing.', 'Nachname01', 1, 155, 156, '1948-06-30', 'Wien', NULL, ''),
	(161, 'Nachname01', 'Ingrid', '', 'Nachname05', 2, 0, 0, '1950-01-19', 'Graz', NULL, ''),
	(162, 'Nachname06', 'Susanne', '', 'Nachname06', 2, 0, 0, '1955-11-11', 'München', NULL, ''),
	(163, 'Nachname01', 'Thomas', '', 'Nachname01', 1, 160, 161, '1974-02-02', 'Graz', NULL, ''),
	(164, 'Nachname01', 'Julia', '', 'Nachname01', 2, 160, 162, '1985-06-06', 'München', NULL, ''),
	(165, NULL, 'Sabine', '', 'Nachname07', 2, 0, 0, '1976-04-15', 'Linz', NULL, ''),
	(166, 'Nachname01', 'Lukas', '', 'Nachname01', 1, 163, 165, '2003-10-10', 'Graz', NULL, ''),
	(170, 'Gruber', 'Josef', '', 'Gruber', 1, 0, 0, '1947-05-05', 'Innsbruck', '2015-08-20', 'München');

INSERT INTO tblPartner (lMann, lFrau, dtmVon, sOrtVon, dtmBis) VALUES
	(151, 152, '1918-06-01', 'Wien', NULL),
	(153, 154, '1921-09-10', 'Brünn', NULL),
	(155, 156, '1947-04-19', 'Wien', NULL),
	(155, 157, NULL, '', NULL),
	(160, 161, '1972-08-15', 'Graz', '1980-03-01'),
	(160, 162, '1983-05-20', 'München', NULL),
	(163, 165, '2001-09-08', 'Linz', NULL),
	(170, 158, '1971-07-03', 'Innsbruck', NULL);

INSERT INTO tblAdresse (lAdresse, sStraßeNr, lPLZ, sOrt, sLand, sTelefon) VALUES
	(1, 'Hauptstraße 1', 1010, 'Wien', 'A', '01 2345678'),
	(2, 'Ringstraße 5', 8010, 'Graz', 'A', ''),
	(3, 'Marktplatz 3', 80331, 'München', 'D', '089 123456'),
	(4, 'Náměstí Svobody 2', 60200, 'Brno', 'CZ', ''),
	(5, 'Dorfstraße 4', 0, 'Neustadt', 'D', ''),
	(6, 'Bahnhofstraße 9', 8020, 'Graz', '', '');

INSERT INTO tblWohnort (lPerson, lAdresse, dtmVon, dtmBis) VALUES
	(155, 1, '1946-01-01', '1990-01-17'),
	(156, 1, '1947-04-19', '2001-09-03'),
	(160, 1, '1948-06-30', '1972-08-14'),
	(160, 2, '1972-08-15', '1983-05-19'),
	(161, 2, '1972-08-15', '1980-03-01'),
	(160, 3, '1983-05-20', NULL),
	(162, 3, '1983-05-20', NULL),
	(164, 3, '1985-06-06', NULL),
	(159, 4, '1980-02-01', NULL),
	(158, 5, '1971-07-03', NULL),
	(170, 5, '1971-07-03', '2015-08-20'),
	(163, 6, '1998-10-01', NULL);

INSERT INTO tblEreignis (lPerson, dtmVon, dtmBis, sEreignis, memText) VALUES
	(160, '1954-09-01', '1958-07-01', 'Volksschule', ''),
	(160, '1966-06-20', NULL, 'Matura', 'Mit Auszeichnung bestanden.'),
	(160, '1972-10-01', '2010-12-31', 'Ingenieur bei den Stadtwerken', '');
