INSERT INTO GARVOTIA_Lecturas (NSM, RFC, fecha, lectura, id_estado, Medidor, Latitud, Longitud, Grupo) VALUES
('N1', 'RFC1', '2026-01-01', 10.5, 1, 'N1', 19.4, -99.1, 'G1'),
('N1', 'RFC1', '2026-01-02', 11.5, 1, 'N1', 19.4, -99.1, 'G1'),
('N1', 'RFC9', '2026-01-03', 12.5, 2, 'N1', 19.4, -99.1, 'G1'),
('N2', 'RFC2', '2026-01-02', 20.5, 1, 'N2', 20.6, -103.3, 'G2'),
('N2', 'RFC2', '2026-01-02', 21.5, 2, 'N2', 20.6, -103.3, 'G2'),
('N2', 'RFC2', '2026-01-02', 22.5, 1, 'N2', 20.6, -103.3, 'G2');
INSERT INTO GARVOTIA_Lecturas_diarias (NSM, RFC, fecha, lectura, id_estado) VALUES
('N1', 'RFC1', '2026-01-02', 11.5, 1),
('N2', 'RFC2', '2026-01-02', 20.5, 2),
('N2', 'RFC3', '2026-01-02', 30.5, 1),
('N1', 'RFC1', '2026-01-03', 12.5, 1);
INSERT INTO GARVOTIA_GrupoBA (Medidor, Grupo, notas, fecha_baja, id_estado) VALUES ('M2', 'G9', 'cambio', '2026-02-01', 3);
