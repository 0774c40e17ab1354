CREATE TABLE Arbeitgeber (
    agID int NOT NULL PRIMARY KEY,
    name nvarchar(100),
    plz nvarchar(10),
    ort nvarchar(100)
);

CREATE TABLE Kunde (
    kuID int NOT NULL PRIMARY KEY,
    agID int,
    anrede nvarchar(20),
    name nvarchar(100),
    vorname nvarchar(100),
    strasse nvarchar(100),
    hausnr nvarchar(10),
    plz nvarchar(10),
    ort nvarchar(100),
    telefon nvarchar(50),
    email nvarchar(100),
    nation nvarchar(50),
    familienstand nvarchar(50),
    beruf nvarchar(100),
    gebdat datetime
);

CREATE TABLE Angebot (
    anID int NOT NULL PRIMARY KEY,
    kuID int NOT NULL,
    sparte nvarchar(100),
    produkt nvarchar(100),
    xmlang ntext
);
