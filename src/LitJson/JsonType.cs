/*
 * Kinds of JSON value, read and set through IJsonWrapper's GetJsonType and SetJsonType.
 */
using System;

namespace LitJson
{
	public enum JsonType {
		None,

		Object,
		Array,
		String,
		Int,
		Long,
		Single,
		Double,
		Boolean
	}
}
