/*
 * xUnit tests that call Sim_api_pkg routines against a local PostgreSQL database and check the
 * returned values. xUnit creates an instance per test, so every test gets its own connection and
 * transaction. That transaction is never committed, and Dispose closes the connection.
 */
using System;
using System.Linq;
using Npgsql;
using Xunit;
namespace Dalrazo.Bd.Tests
{
	public class Sim_api_pkgTests : IDisposable
	{
		private readonly NpgsqlConnection _conexion = new NpgsqlConnection("Host=/tmp/dalrazo-bd;Username=postgres");
		private readonly NpgsqlTransaction _transaccion;
		
		public Sim_api_pkgTests()
		{
			// This must be set before Open, as in the sample program.
			AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
			_conexion.Open();
			_transaccion = _conexion.BeginTransaction();
		}
		
		public void Dispose()
		{
			_conexion.Dispose();
		}
		
		[Fact]
		public void DAME_F_FACTURA_da_la_fecha_y_null_sin_factura()
		{
			Sim_api_pkg.DAME_F_FACTURA(_transaccion, "01", "01", "V", "FV", 1001, out DateTime? _fecha);
			Assert.Equal(new DateTime(2026, 3, 15, 10, 30, 0), _fecha);
			Sim_api_pkg.DAME_F_FACTURA(_transaccion, "01", "01", "V", "FV", 9999, out _fecha);
			// An invoice number with no row comes back as DBNull, which Convertir turns into a
			// null DateTime?.
			Assert.Null(_fecha);
		}
		
		[Fact]
		public void DAME_PLANTILLA_da_el_nombre()
		{
			Sim_api_pkg.DAME_PLANTILLA(_transaccion, "01", "01", "VENTAS", "ALBARAN", "IMPRIMIR", "V", out string _plantilla);
			Assert.Equal("albaran_ventas.rpt", _plantilla);
		}
		
		[Fact]
		public void DAME_PEDIDOS_da_los_albaranes_del_pedido()
		{
			// The trailing null goes to the routine as DBNull.
			Sim_api_pkg.IDAME_PEDIDOS[] _filas = Sim_api_pkg.DAME_PEDIDOS(_transaccion, "01", "01", "V", "PV", 500, null).ToArray();
			Sim_api_pkg.IDAME_PEDIDOS _f = _filas[0];
			// The tuple compares all ten columns with exact types: 900001L and 3L need long
			// properties, while 7001 needs an int.
			Assert.Equal(("AV", "Albarán de venta", 7001, 900001L, new DateTime(2026, 3, 10), 3L, 150.25m, "FV", "Factura de venta", 1001),
				(_f.GGALBTIP_COD, _f.GGALBTIP_DES, _f.N_ALBARAN, _f.N_SEGREDUR, _f.F_ALBARAN, _f.N_LINEAS, _f.IMPORTE, _f.FACTUTIPO_COD, _f.FACTUTIPO_DES, _f.N_FACTURA));
			// The second row has no invoice, so its N_FACTURA must read as null.
			Assert.Equal((2, 7002, null), (_filas.Length, _filas[1].N_ALBARAN, _filas[1].N_FACTURA));
		}
		
		[Fact]
		public void Un_fallo_sale_como_DalrazoException_con_la_rutina()
		{
			// Ending the transaction first makes the next call fail. The test expects that failure
			// to arrive as a DalrazoException that names the routine and wraps an
			// InvalidOperationException.
			_transaccion.Rollback();
			DalrazoException _ex = Assert.Throws<DalrazoException>(() => Sim_api_pkg.DAME_F_FACTURA(_transaccion, "01", "01", "V", "FV", 1001, out DateTime? _fecha));
			Assert.Equal("SIM_API_PKG.DAME_F_FACTURA", _ex.Rutina);
			Assert.IsType<InvalidOperationException>(_ex.InnerException);
		}
	}
}
