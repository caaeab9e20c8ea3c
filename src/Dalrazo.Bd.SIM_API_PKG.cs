/*
 * Wraps three database routines, named on the delegate types below, as typed static methods that
 * each run inside a caller-supplied transaction. Each method takes the connection from the
 * transaction and asks Funcion.Crear for a delegate of the matching type, passing the optional
 * config through. It then invokes that delegate with the transaction and arguments. Failures in
 * either step are rethrown as DalrazoException carrying the routine name and the original
 * exception as inner.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dalrazo.Bd.Llamadas;
namespace Dalrazo.Bd
{
	public static class Sim_api_pkg
	{
		public static void DAME_F_FACTURA(global::System.Data.IDbTransaction p_transaccion, global::System.String p_empgrupo_cod, global::System.String p_emp_cod, global::System.String p_cfivalibro_cod, global::System.String p_factutipo_cod, global::System.Nullable<global::System.Int32> p_n_factura, out global::System.Nullable<global::System.DateTime> p_f_factura, Dalrazo.Bd.Llamadas.Funcion.Config _p_config = null)
		{
			// A null transaction throws here, before either try, so that failure is not wrapped in
			// DalrazoException.
			IDbConnection _conexion = p_transaccion.Connection;
			
			__DAME_F_FACTURA_VVVVNoD _funcion;
			
			try
			{
				// The delegate is requested anew on every call; nothing here keeps it between
				// calls.
				_funcion = Funcion.Crear<__DAME_F_FACTURA_VVVVNoD>(_conexion, _p_config);
			}
			catch(Exception ex)
			{
				// Creation and invocation sit in separate try blocks but report the same routine
				// name, so only the inner exception tells a setup failure from a call failure.
				throw new DalrazoException(ex.Message, "SIM_API_PKG.DAME_F_FACTURA", ex);
			}
			
			try
			{
				// p_f_factura gets its value only through the delegate; if the call throws, the
				// method exits by exception and the caller receives no date.
				_funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_cfivalibro_cod, p_factutipo_cod, p_n_factura, out p_f_factura);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "SIM_API_PKG.DAME_F_FACTURA", ex);
			}
		}
		
		/// <summary>
		/// The Nombre attribute carries the routine name, and each parameter attribute records its
		/// database type and size, for example VARCHAR2(4) for the group code and NUMBER(8) for the
		/// invoice number.
		/// </summary>
		[Nombre("SIM_API_PKG.DAME_F_FACTURA")]
		public delegate void __DAME_F_FACTURA_VVVVNoD(global::System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] global::System.String p_empgrupo_cod, [VARCHAR2(4)] global::System.String p_emp_cod, [VARCHAR2(2)] global::System.String p_cfivalibro_cod, [VARCHAR2(6)] global::System.String p_factutipo_cod, [NUMBER(8)] global::System.Nullable<global::System.Int32> p_n_factura, [DATE] out global::System.Nullable<global::System.DateTime> p_f_factura);
		public static global::System.Collections.Generic.IEnumerable<IDAME_PEDIDOS> DAME_PEDIDOS(global::System.Data.IDbTransaction p_transaccion, global::System.String p_empgrupo_cod, global::System.String p_emp_cod, global::System.String p_tip_vc, global::System.String p_ggpedtip_cod, global::System.Nullable<global::System.Int32> n_pedido, global::System.String p_opciones, Dalrazo.Bd.Llamadas.Funcion.Config _p_config = null)
		{
			IDbConnection _conexion = p_transaccion.Connection;
			
			__DAME_PEDIDOS_VVVVNV _funcion;
			
			try
			{
				_funcion = Funcion.Crear<__DAME_PEDIDOS_VVVVNV>(_conexion, _p_config);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "SIM_API_PKG.DAME_PEDIDOS", ex);
			}
			
			try
			{
				// If the returned sequence is produced lazily, errors raised while the caller
				// enumerates it occur after this try has exited and are not wrapped in
				// DalrazoException.
				return _funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_tip_vc, p_ggpedtip_cod, n_pedido, p_opciones);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "SIM_API_PKG.DAME_PEDIDOS", ex);
			}
		}
		
		/// <summary>
		/// Read-only shape of each row in the DAME_PEDIDOS result; value columns are nullable, so a
		/// missing number or date surfaces as null rather than a default.
		/// </summary>
		public interface IDAME_PEDIDOS
		{
			global::System.String GGALBTIP_COD {get;}
			global::System.String GGALBTIP_DES {get;}
			global::System.Nullable<global::System.Int32> N_ALBARAN {get;}
			global::System.Nullable<global::System.Int64> N_SEGREDUR {get;}
			global::System.Nullable<global::System.DateTime> F_ALBARAN {get;}
			global::System.Nullable<global::System.Int64> N_LINEAS {get;}
			global::System.Nullable<global::System.Decimal> IMPORTE {get;}
			global::System.String FACTUTIPO_COD {get;}
			global::System.String FACTUTIPO_DES {get;}
			global::System.Nullable<global::System.Int32> N_FACTURA {get;}
		}
		
		/// <summary>
		/// Unlike the other two delegates, this one has no out parameter; its result is the
		/// returned sequence.
		/// </summary>
		[Nombre("SIM_API_PKG.DAME_PEDIDOS")]
		public delegate global::System.Collections.Generic.IEnumerable<IDAME_PEDIDOS> __DAME_PEDIDOS_VVVVNV(global::System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] global::System.String p_empgrupo_cod, [VARCHAR2(4)] global::System.String p_emp_cod, [VARCHAR2(1)] global::System.String p_tip_vc, [VARCHAR2(8)] global::System.String p_ggpedtip_cod, [NUMBER(8)] global::System.Nullable<global::System.Int32> n_pedido, [VARCHAR2(4000)] global::System.String p_opciones);
		public static void DAME_PLANTILLA(global::System.Data.IDbTransaction p_transaccion, global::System.String p_empgrupo_cod, global::System.String p_emp_cod, global::System.String p_modulo, global::System.String p_doctip, global::System.String p_opcion, global::System.String p_tip_vc, out global::System.String p_plantilla, Dalrazo.Bd.Llamadas.Funcion.Config _p_config = null)
		{
			IDbConnection _conexion = p_transaccion.Connection;
			
			__DAME_PLANTILLA_VVVVVVoV _funcion;
			
			try
			{
				_funcion = Funcion.Crear<__DAME_PLANTILLA_VVVVVVoV>(_conexion, _p_config);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "SIM_API_PKG.DAME_PLANTILLA", ex);
			}
			
			try
			{
				// p_plantilla is filled by the delegate and declared as VARCHAR2(200) on the
				// delegate type.
				_funcion(p_transaccion, p_empgrupo_cod, p_emp_cod, p_modulo, p_doctip, p_opcion, p_tip_vc, out p_plantilla);
			}
			catch(Exception ex)
			{
				throw new DalrazoException(ex.Message, "SIM_API_PKG.DAME_PLANTILLA", ex);
			}
		}
		
		[Nombre("SIM_API_PKG.DAME_PLANTILLA")]
		public delegate void __DAME_PLANTILLA_VVVVVVoV(global::System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] global::System.String p_empgrupo_cod, [VARCHAR2(4)] global::System.String p_emp_cod, [VARCHAR2(10)] global::System.String p_modulo, [VARCHAR2(10)] global::System.String p_doctip, [VARCHAR2(20)] global::System.String p_opcion, [VARCHAR2(1)] global::System.String p_tip_vc, [VARCHAR2(200)] out global::System.String p_plantilla);
	}
}
