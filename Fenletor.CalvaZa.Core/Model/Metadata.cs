/*
 * A named value tagged with a Types kind. The value is kept as a string whatever its Type, and the
 * constructor sets all three fields.
 */
using System;

namespace Fenletor.CalvaZa.Core.Model
{
	public class Metadata
	{
		public Types Type
		{
			get { return type; }
		}

		public String Name
		{
			get { return name; }
		}

		public String Value
		{
			get { return value; }
		}

		public enum Types { Text, Number, Float, Date, Boolean, Unknown }

		private Types type;
		private String name;
		private String value;

		public Metadata(Types type, String name, String value)
		{
			this.name = name;
			this.type = type;
			this.value = value;
		}
	}
}
