-- Test data: a contract with the dates and value that the library reads but does not write.
INSERT INTO Contrato (Id, IdTipo, IdModalidade, Numero, NumeroProcesso, Objeto, IdContratante, RegistroDePreco, Descricao, DataInicio, DataFim, Valor)
VALUES ('9f4eac31-4d5e-4f60-b172-000000000001', '6c1b7f0e-1a2b-4c3d-8e4f-000000000001', '7d2c8a1f-2b3c-4d4e-9f50-000000000001',
 '001/2026', NULL, NULL, '8e3d9b20-3c4d-4e5f-a061-000000000001', 1, 'Merenda escolar', '2026-01-15T00:00:00', '2026-12-31T00:00:00', 1500.50);
