/*
 * Opens a PostgreSQL connection through a socket directory, starts a transaction and calls three
 * Sim_api_pkg routines with it. Two of them give a value through an out argument, and the third
 * yields rows, which are printed one by one.
 */
#:package Npgsql@10.0.3
#:project src/Dalrazo.Bd.csproj
#:property PublishAot=false
using Dalrazo.Bd;
using Npgsql;

// This is set before the connection opens. It makes Npgsql run CommandType.StoredProcedure
// commands as a function SELECT rather than CALL.
AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
using NpgsqlConnection _conexion = new NpgsqlConnection("Host=/tmp/dalrazo-bd;Username=postgres");
_conexion.Open();
using NpgsqlTransaction _transaccion = _conexion.BeginTransaction();
Sim_api_pkg.DAME_F_FACTURA(_transaccion, "01", "01", "V", "FV", 1001, out DateTime? _f_factura);
// A null date means the lookup found no invoice for these keys.
Console.WriteLine(_f_factura == null ? "Sin factura" : $"Factura: {_f_factura}");
Sim_api_pkg.DAME_PLANTILLA(_transaccion, "01", "01", "VENTAS", "ALBARAN", "IMPRIMIR", "V", out string _plantilla);
Console.WriteLine($"Plantilla: {_plantilla}");
foreach (Sim_api_pkg.IDAME_PEDIDOS _p in Sim_api_pkg.DAME_PEDIDOS(_transaccion, "01", "01", "V", "PV", 500, null))
{
	Console.WriteLine($"Albarán: {_p.GGALBTIP_COD} {_p.GGALBTIP_DES} {_p.N_ALBARAN} {_p.N_SEGREDUR} {_p.F_ALBARAN} {_p.N_LINEAS} {_p.IMPORTE} {_p.FACTUTIPO_COD} {_p.FACTUTIPO_DES} {_p.N_FACTURA}");
}
