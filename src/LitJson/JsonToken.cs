/*
 * Kinds of JSON token: None, property names, structure markers and scalars.
 */
using System;

namespace LitJson
{
	public enum JsonToken {
		None,

		ObjectStart,
		PropertyName,
		ObjectEnd,
		ArrayStart,
		ArrayEnd,
		Int,
		Long,
		Single,
		Double,
		String,
		Boolean,
		Null
	}
}
