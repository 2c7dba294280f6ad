CREATE TABLE GARVOTIA_Rfcs (
    id INT IDENTITY(1,1) PRIMARY KEY,
    RFC VARCHAR(13),
    Latitud FLOAT,
    Longitud FLOAT,
    Medidor VARCHAR(20),
    Grupo VARCHAR(50),
    notas VARCHAR(250),
    fecha_alta DATE,
    fecha_baja DATE,
    id_estado INT
);

CREATE TABLE GARVOTIA_GrupoBA (
    id INT IDENTITY(1,1) PRIMARY KEY,
    Medidor VARCHAR(20),
    Grupo VARCHAR(50),
    notas VARCHAR(250),
    fecha_baja DATE,
    id_estado INT
);

CREATE TABLE GARVOTIA_Lecturas (
    id INT IDENTITY(1,1) PRIMARY KEY,
    NSM VARCHAR(20),
    RFC VARCHAR(13),
    fecha DATE,
    lectura FLOAT,
    id_estado INT,
    Medidor VARCHAR(20),
    Latitud FLOAT,
    Longitud FLOAT,
    Grupo VARCHAR(50),
    notas VARCHAR(250),
    fecha_alta DATE,
    fecha_baja DATE
);

CREATE TABLE GARVOTIA_Lecturas_diarias (
    id INT IDENTITY(1,1) PRIMARY KEY,
    NSM VARCHAR(20),
    RFC VARCHAR(13),
    fecha DATE,
    lectura FLOAT,
    id_estado INT
);
