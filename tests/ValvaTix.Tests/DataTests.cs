/*
 * Tests of the data layer that work on the one running program in the order of their names, so
 * each one starts from the state the earlier ones left behind. Each change goes through
 * Program.ManagerData, and a new DataManager then reads the tables back from the database file, so
 * an assertion on it checks what reached the file, not what sits in memory. The starting counts
 * are the rows Driver.Start writes.
 */
using System;
using System.Data;
using ValvaTix.PDA;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	/// <summary>The data layer through the program's DataManager, read back by a new one from the database file.</summary>
	public partial class Jobs
	{
		/// <summary>
		/// Changes to it go through Ui so they run on the thread of the program's forms.
		/// </summary>
		static DataManager Data { get { return Program.ManagerData; } }

		[Fact]
		public void D01_TablesLoadWithTheDefaultOperatorOnlyInMemory()
		{
			// Eight meters, two routes and six route orders are the seeded rows, and no reading
			// exists yet.
			Assert.Equal(8, Data.ContadorTable.Count);
			Assert.Equal(0, Data.LecturaActualTable.Count);
			Assert.Equal(2, Data.RutaTable.Count);
			Assert.Equal(6, Data.OrdenRutaTable.Count);
			Assert.Equal(DataRowState.Added, Data.OperarioTable.FindBylogin("987").RowState);
			// A new manager's adapter reads the file, which has no operator, so operator 987
			// exists only as an unsaved row.
			Assert.Equal(0, new DataManager().TableAdapterOperario.GetData().Count);
		}

		[Fact]
		public void D02_InsertLecturaWritesTheReadingAndTheMeterLinkAtOnce()
		{
			DateTime when = new DateTime(2024, 5, 6, 7, 8, 9);
			// An edit pending on another meter stays pending, to be written by UpdateContadorTable.
			Ui(() => Data.UpdateContador(12345, "Calle 12345", "Abonado nuevo", 1000, new DateTime(2024, 1, 1), 20, 50, 5, "S12345"));
			int id = Ui(() => Data.InsertLectura(300, 1234, when, 2, "baja").id_lecturaActual);
			Ui(() => Data.UpdateContadorTable());
			// A reading of an unknown meter is refused before anything is written.
			Assert.ThrowsAny<Exception>(() => Ui(() => Data.InsertLectura(99999, 1, when, 0, "")));

			DataManager fresh = new DataManager();
			Assert.Equal("Abonado nuevo", fresh.ContadorTable.FindByNumContador(12345).Abonado);
			Assert.Equal(1, fresh.LecturaActualTable.Count);
			// Meter 300 must point to the new reading's id in the file, and its last reading must
			// show the new value of 1234.
			Assert.Equal(id, fresh.ContadorTable.FindByNumContador(300).fk_lecturaActual);
			Assert.Equal(1234, fresh.ContadorTable.FindByNumContador(300).M3UltimaLectura);
			var reading = fresh.LecturaActualTable.FindByid_lecturaActual(id);
			Assert.Equal(new object[] { 1234, when, 2, "baja" },
				new object[] { reading.M3Lectura, reading.FechaLectura, reading.CodigoIncidencia, reading.TextoIncidencia });
			// The next insert gets id + 1, so ids count up from the last stored reading; the extra
			// row is deleted right after.
			Assert.Equal(id + 1, fresh.InsertLectura(300, 7, when, 0, "").id_lecturaActual);
			fresh.TableAdapterLectura.Delete(id + 1);
		}

		[Fact]
		public void D03_RemoveLecturasTableDeletesReadingsAndUnlinksMeters()
		{
			// After D02, meter 300 already points to a reading, so two meters, 300 and 12345, are
			// linked when everything is removed.
			Ui(() => { Data.InsertLectura(12345, 8, DateTime.Now, 0, ""); Data.RemoveLecturasTable(); });

			DataManager fresh = new DataManager();
			Assert.Equal(0, fresh.LecturaActualTable.Count);
			foreach (int n in new[] { 300, 12345 })
				Assert.Equal(-1, fresh.ContadorTable.FindByNumContador(n).fk_lecturaActual);
		}

		[Fact]
		public void D04_InsertsUpdatesAndDeletesPersistThroughTheTableUpdates()
		{
			DateTime when = new DateTime(2024, 2, 3, 4, 5, 6);
			Ui(() =>
			{
				Data.InsertContador(9001, "Calle 9", "Abonado 9", 10, when, 1, 2, 3, "S9", 4, 5);
				Data.InsertRuta("Este", 9);
				Data.InsertOrdenRuta(0, 9001, 9);
				Data.InsertOperario("ana", "clave", "Ana");
				Data.UpdateContadorTable(); Data.UpdateRutaTable(); Data.UpdateOrdenRutaTable(); Data.UpdateOperarioTable();
			});
			DataManager fresh = new DataManager();
			Assert.Equal("Calle 9", fresh.ContadorTable.FindByNumContador(9001).Direccion);
			Assert.Equal("Este", fresh.RutaTable.FindByCodRuta(9).Nombre);
			Assert.NotNull(fresh.OrdenRutaTable.FindByfk_Contadorfk_Ruta(9001, 9));
			Assert.Equal("clave", fresh.OperarioTable.FindBylogin("ana").password);

			Ui(() =>
			{
				Data.UpdateContador(9001, "Calle 10", "Abonado 9", 11, when, 1, 2, 3, "S9");
				Data.UpdateRuta("Oeste", 9);
				Data.UpdateOrdenRuta(9001, 9, 4);
				Data.UpdateOperario("ana", "otra", "Ana");
				Data.UpdateContadorTable(); Data.UpdateRutaTable(); Data.UpdateOrdenRutaTable(); Data.UpdateOperarioTable();
			});
			fresh = new DataManager();
			Assert.Equal(11, fresh.ContadorTable.FindByNumContador(9001).M3UltimaLectura);
			Assert.Equal("Oeste", fresh.RutaTable.FindByCodRuta(9).Nombre);
			Assert.Equal(4, fresh.OrdenRutaTable.FindByfk_Contadorfk_Ruta(9001, 9).orden);
			Assert.Equal("otra", fresh.OperarioTable.FindBylogin("ana").password);

			Ui(() =>
			{
				// Route order goes first, then the route and the meter it refers to, and the table
				// updates run in that same order.
				Data.OrdenRutaTable.FindByfk_Contadorfk_Ruta(9001, 9).Delete();
				Data.RutaTable.FindByCodRuta(9).Delete();
				Data.ContadorTable.FindByNumContador(9001).Delete();
				Data.OperarioTable.FindBylogin("ana").Delete();
				Data.UpdateOrdenRutaTable(); Data.UpdateRutaTable(); Data.UpdateContadorTable(); Data.UpdateOperarioTable();
			});
			fresh = new DataManager();
			Assert.Null(fresh.ContadorTable.FindByNumContador(9001));
			Assert.Null(fresh.RutaTable.FindByCodRuta(9));
			Assert.Null(fresh.OrdenRutaTable.FindByfk_Contadorfk_Ruta(9001, 9));
			Assert.Null(fresh.OperarioTable.FindBylogin("ana"));
			// Route 9 was added and removed, so the program's route manager is back to the two
			// seeded routes.
			Assert.Equal(2, Program.ManagerRoute.Count);
		}
	}
}
