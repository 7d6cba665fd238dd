-- Contrato.Lib schema: the tables and the stored procedures that the library calls.
CREATE TABLE Tipo (
 Id uniqueidentifier NOT NULL PRIMARY KEY,
 Nome nvarchar(100) NOT NULL
)
GO
CREATE TABLE Modalidade (
 Id uniqueidentifier NOT NULL PRIMARY KEY,
 Nome nvarchar(100) NOT NULL
)
GO
CREATE TABLE Contratante (
 Id uniqueidentifier NOT NULL PRIMARY KEY,
 RazaoSocial nvarchar(200) NOT NULL,
 NomeOrgao nvarchar(200) NOT NULL,
 UASG varchar(6) NULL
)
GO
CREATE TABLE Contrato (
 Id uniqueidentifier NOT NULL PRIMARY KEY,
 IdTipo uniqueidentifier NOT NULL REFERENCES Tipo (Id),
 IdModalidade uniqueidentifier NOT NULL REFERENCES Modalidade (Id),
 Numero varchar(50) NULL,
 NumeroProcesso varchar(50) NULL,
 Objeto text NULL,
 IdContratante uniqueidentifier NOT NULL REFERENCES Contratante (Id),
 RegistroDePreco bit NOT NULL,
 Descricao nvarchar(200) NOT NULL,
 DataInicio datetime NULL,
 DataFim datetime NULL,
 Valor decimal(18,2) NULL
)
GO
INSERT INTO Tipo (Id, Nome) VALUES ('6c1b7f0e-1a2b-4c3d-8e4f-000000000001', 'Serviço');
INSERT INTO Tipo (Id, Nome) VALUES ('6c1b7f0e-1a2b-4c3d-8e4f-000000000002', 'Obra');
INSERT INTO Modalidade (Id, Nome) VALUES ('7d2c8a1f-2b3c-4d4e-9f50-000000000001', 'Pregão');
INSERT INTO Modalidade (Id, Nome) VALUES ('7d2c8a1f-2b3c-4d4e-9f50-000000000002', 'Concorrência');
INSERT INTO Contratante (Id, RazaoSocial, NomeOrgao, UASG) VALUES ('8e3d9b20-3c4d-4e5f-a061-000000000001', 'Prefeitura Municipal de São Paulo', 'Secretaria de Educação', '925001');
GO
CREATE PROCEDURE ContratoAdd
 @Id uniqueidentifier, @IdTipo uniqueidentifier, @IdModalidade uniqueidentifier,
 @Numero varchar(50), @NumeroProcesso varchar(50), @Objeto text,
 @IdContratante uniqueidentifier, @RegistroDePreco bit, @Descricao nvarchar(200)
AS
INSERT INTO Contrato (Id, IdTipo, IdModalidade, Numero, NumeroProcesso, Objeto, IdContratante, RegistroDePreco, Descricao)
VALUES (@Id, @IdTipo, @IdModalidade, @Numero, @NumeroProcesso, @Objeto, @IdContratante, @RegistroDePreco, @Descricao);
GO
CREATE PROCEDURE ContratoUpdate
 @Id uniqueidentifier, @IdTipo uniqueidentifier, @IdModalidade uniqueidentifier,
 @Numero varchar(50), @NumeroProcesso varchar(50), @Objeto text,
 @IdContratante uniqueidentifier, @RegistroDePreco bit, @Descricao nvarchar(200)
AS
UPDATE Contrato SET IdTipo = @IdTipo, IdModalidade = @IdModalidade, Numero = @Numero,
 NumeroProcesso = @NumeroProcesso, Objeto = @Objeto, IdContratante = @IdContratante,
 RegistroDePreco = @RegistroDePreco, Descricao = @Descricao
WHERE Id = @Id
GO
CREATE PROCEDURE ContratoGet
 @Id uniqueidentifier
AS
SELECT Id, IdTipo, IdModalidade, Numero, NumeroProcesso, Objeto, IdContratante, RegistroDePreco, Descricao
FROM Contrato WHERE Id = @Id
GO
CREATE PROCEDURE ContratoDelete
 @Id uniqueidentifier
AS
DELETE FROM Contrato WHERE Id = @Id
GO
CREATE PROCEDURE ContratoInfoListGet
AS
SELECT c.Id, c.Numero, c.Descricao, c.DataInicio, c.DataFim, c.Valor,
 t.Nome AS NomeTipo, m.Nome AS NomeModalidade, c.IdContratante AS IdPessoaJuridica,
 p.RazaoSocial, p.NomeOrgao, p.UASG
FROM Contrato c
 INNER JOIN Tipo t ON t.Id = c.IdTipo
 INNER JOIN Modalidade m ON m.Id = c.IdModalidade
 INNER JOIN Contratante p ON p.Id = c.IdContratante
ORDER BY c.Numero
GO
