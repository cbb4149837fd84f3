CREATE TABLE [Contador] ([NumContador] INT NOT NULL PRIMARY KEY, [Abonado] NVARCHAR(255), [Direccion] NVARCHAR(255),
  [M3UltimaLectura] INT, [FechaUltimaLectura] DATETIME, [PrevConsumo] INT, [EstimadorMenor] INT, [EstimadorMayor] INT,
  [fk_lecturaActual] INT, [NumSerie] NVARCHAR(255), [IndicadorConsBajo] INT, [IndicadorConsAlto] INT);
CREATE TABLE [LecturaActual] ([id_lecturaActual] INT NOT NULL PRIMARY KEY, [M3Lectura] INT, [FechaLectura] DATETIME,
  [CodigoIncidencia] INT, [TextoIncidencia] NVARCHAR(255));
CREATE TABLE [Operario] ([login] NVARCHAR(255) NOT NULL PRIMARY KEY, [password] NVARCHAR(255), [nombre] NVARCHAR(255));
CREATE TABLE [Ruta] ([CodRuta] INT NOT NULL PRIMARY KEY, [Nombre] NVARCHAR(255));
CREATE TABLE [OrdenRuta] ([orden] INT, [fk_Contador] INT NOT NULL, [fk_Ruta] INT NOT NULL, PRIMARY KEY ([fk_Contador], [fk_Ruta]));
