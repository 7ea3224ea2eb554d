using System.Xml.Serialization;
using System.IO;

namespace SOLLETIX
{
	/// <summary>
	/// Stellt Helfer-Methoden zu XML bereit
	/// </summary>
	public static class XMLExtensions
	{
		#region Serialize

		/// <summary>
		/// Serialisiert das 'XMLSerializable'-Objekt. Es muss oberhalb den Namen in [XmlRoot("Name")]
		/// </summary>
		public static void SerializeTo(this object source, string fileName)
		{
			// The serializer is built from the runtime type, not the static type, so derived
			// objects serialize with all their own public members; the file must later be read
			// back with that same type.
			var ser = new XmlSerializer(source.GetType());
			// StreamWriter overwrites any existing file at fileName.
			using (StreamWriter writer = new StreamWriter(fileName))
			{
				ser.Serialize(writer, source);
			}
		}

		/// <summary>
		/// Serialisiert das 'XMLSerializable'-Objekt. (Root-Knoten muss nicht angegeben sein).
		/// </summary>
		public static void SerializeTo(this object source, string fileName, string root)
		{
			var type = source.GetType();
			var ns = new XmlRootAttribute(root);
			// The root name given here must match the root passed when deserializing, or reading
			// fails on the root element.
			var ser = new XmlSerializer(source.GetType(), ns);
			using (StreamWriter writer = new StreamWriter(fileName))
			{
				ser.Serialize(writer, source);
			}
		}

		#endregion

		#region Deserialize 

		public static T Deserialize<T>(this string fileName)
		{
			var ser = new XmlSerializer(typeof(T));
			using (StreamReader reader = new StreamReader(fileName))
			{
				return (T)ser.Deserialize(reader);
			}
		}

		public static T Deserialize<T>(this string fileName, string root)
		{
			var ns = new XmlRootAttribute(root);
			var ser = new XmlSerializer(typeof(T), ns);
			using (StreamReader reader = new StreamReader(fileName))
			{
				return (T)ser.Deserialize(reader);
			}
		}

		#endregion
	}
}
