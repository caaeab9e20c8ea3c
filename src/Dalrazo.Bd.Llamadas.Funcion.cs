/*
 * Builds at run time a delegate of type T whose call runs a database routine. The compiled lambda
 * boxes the arguments into an object array, and Ejecutar turns that array into a stored-procedure
 * command. Out values are written back into the same array and then copied to the caller's by-ref
 * arguments. A void delegate gets out-parameter values. Any other delegate gets a list of rows,
 * where each row is a Fila proxy whose getters read a column dictionary. The first delegate
 * argument must be the transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using static System.Linq.Expressions.Expression;
namespace Dalrazo.Bd.Llamadas
{
	public static class Funcion
	{
		public class Config
		{
		}
		
		// T runs the routine named by its [Nombre] on p_conexion, in the transaction passed first.
		public static T Crear<T>(IDbConnection p_conexion, Config p_config)
		{
			MethodInfo _invoke = typeof(T).GetMethod("Invoke");
			// The lambda's parameters copy T's Invoke names and by-ref types, so Lambda<T> matches
			// the delegate's signature.
			ParameterExpression[] _argumentos = _invoke.GetParameters().Select(p => Parameter(p.ParameterType, p.Name)).ToArray();
			ParameterExpression _valores = Variable(typeof(object[]));
			ParameterExpression _resultado = Variable(typeof(object));
			// Ejecutar is captured in a constant closure and receives the same array that the
			// lambda reads back afterwards.
			List<Expression> _cuerpo = new List<Expression>
			{
				Assign(_valores, NewArrayInit(typeof(object), _argumentos.Select(a => Convert(a, typeof(object))))),
				Assign(_resultado, Invoke(Constant((Func<object[], object>)(v => Ejecutar(p_conexion, _invoke, v))), _valores))
			};
			// Copies back each by-ref slot by its position. For a delegate (tx, a, out b), slot 2
			// is cast to b's type and assigned to b.
			_cuerpo.AddRange(_argumentos.Where(a => a.IsByRef).Select(a => Assign(a, Convert(ArrayIndex(_valores, Constant(Array.IndexOf(_argumentos, a))), a.Type))));
			// The block's last expression is its value. For a void delegate, that value is
			// dropped.
			_cuerpo.Add(_invoke.ReturnType == typeof(void) ? _resultado : Convert(_resultado, _invoke.ReturnType));
			return Lambda<T>(Block(new[] { _valores, _resultado }, _cuerpo), _argumentos).Compile();
		}
		
		/// <summary>
		/// Fills the command from the delegate's parameters. It returns null after writing out
		/// values into p_valores, or returns a list of row proxies.
		/// </summary>
		private static object Ejecutar(IDbConnection p_conexion, MethodInfo p_invoke, object[] p_valores)
		{
			ParameterInfo[] _parametros = p_invoke.GetParameters();
			using (IDbCommand _comando = p_conexion.CreateCommand())
			{
				_comando.CommandText = p_invoke.DeclaringType.GetCustomAttribute<NombreAttribute>().Nombre;
				_comando.CommandType = CommandType.StoredProcedure;
				// Slot 0 is the transaction, which is why the loop below skips the first
				// parameter.
				_comando.Transaction = (IDbTransaction)p_valores[0];
				foreach (ParameterInfo _p in _parametros.Skip(1))
				{
					TipoAttribute _tipo = _p.GetCustomAttribute<TipoAttribute>();
					IDbDataParameter _parametro = _comando.CreateParameter();
					_parametro.ParameterName = _p.Name;
					_parametro.DbType = _tipo.Tipo;
					_parametro.Size = _tipo.Tamano;
					// Only out parameters are made Output. A plain ref parameter is sent as Input.
					_parametro.Direction = _p.IsOut ? ParameterDirection.Output : ParameterDirection.Input;
					// A null argument is sent as DBNull.
					_parametro.Value = p_valores[_p.Position] ?? DBNull.Value;
					_comando.Parameters.Add(_parametro);
				}
				if (p_invoke.ReturnType == typeof(void))
				{
					_comando.ExecuteNonQuery();
					foreach (ParameterInfo _p in _parametros.Where(p => p.IsOut))
					{
						// The out parameter's type is by-ref, so its element type is used. For
						// example, DateTime?& gives DateTime?.
						p_valores[_p.Position] = Convertir(((IDbDataParameter)_comando.Parameters[_p.Name]).Value, _p.ParameterType.GetElementType());
					}
					return null;
				}
				// The return type's first generic argument is taken as the row type.
				Type _fila = p_invoke.ReturnType.GetGenericArguments()[0];
				// A List of the row type, so that the cast in Crear to the delegate's return type
				// can succeed.
				IList _filas = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(_fila));
				using (IDataReader _lector = _comando.ExecuteReader())
				{
					while (_lector.Read())
					{
						// DispatchProxy.Create needs the row type to be an interface. Columns are
						// keyed case-insensitively by name.
						object _proxy = DispatchProxy.Create(_fila, typeof(Fila));
						((Fila)_proxy)._columnas = Enumerable.Range(0, _lector.FieldCount).ToDictionary(_lector.GetName, _lector.GetValue, StringComparer.OrdinalIgnoreCase);
						_filas.Add(_proxy);
					}
				}
				return _filas;
			}
		}
		
		private static object Convertir(object p_valor, Type p_tipo)
		{
			// DBNull becomes null. Otherwise, the value is changed to the underlying type of a
			// nullable. For example, a long 7001 read for an int? becomes a boxed int 7001.
			return p_valor is null or DBNull ? null : System.Convert.ChangeType(p_valor, Nullable.GetUnderlyingType(p_tipo) ?? p_tipo);
		}
		
		public class Fila : DispatchProxy
		{
			internal Dictionary<string, object> _columnas;
			
			protected override object Invoke(MethodInfo p_metodo, object[] p_argumentos)
			{
				// A getter named get_N_ALBARAN loses its first four characters and looks up the
				// column N_ALBARAN.
				return Convertir(_columnas[p_metodo.Name.Substring(4)], p_metodo.ReturnType);
			}
		}
	}
}
