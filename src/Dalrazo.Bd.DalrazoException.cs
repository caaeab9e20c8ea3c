/*
 * Exception that keeps, next to its message and inner cause, the name of the database routine that
 * failed.
 */
using System;
namespace Dalrazo.Bd
{
	public class DalrazoException(string p_mensaje, string p_rutina, Exception p_interna) : Exception(p_mensaje, p_interna)
	{
		public string Rutina { get; } = p_rutina;
	}
}
