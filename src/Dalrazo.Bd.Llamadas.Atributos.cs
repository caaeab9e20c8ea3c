/*
 * Attributes that name a database routine and give each delegate parameter its DbType and size.
 * Funcion reads them by reflection while it builds the command.
 */
using System;
using System.Data;
namespace Dalrazo.Bd.Llamadas
{
	public class NombreAttribute(string p_nombre) : Attribute
	{
		public string Nombre { get; } = p_nombre;
	}
	
	/// <summary>
	/// Tamano becomes the command parameter's Size.
	/// </summary>
	public abstract class TipoAttribute(DbType p_tipo, int p_tamano) : Attribute
	{
		public DbType Tipo { get; } = p_tipo;
		public int Tamano { get; } = p_tamano;
	}
	
	public class VARCHAR2Attribute(int p_tamano) : TipoAttribute(DbType.String, p_tamano)
	{
	}
	
	public class NUMBERAttribute : TipoAttribute
	{
		/// <summary>
		/// The precision is accepted, but the size passed to the base is 0.
		/// </summary>
		public NUMBERAttribute(int p_precision) : base(DbType.Decimal, 0)
		{
		}
	}
	
	public class DATEAttribute() : TipoAttribute(DbType.DateTime, 0)
	{
	}
}
