// Stand-in for the Android runtime's resource ids: the app's Resource class, read both ways.
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// The app's assembly, which holds its Resource class; set when the app is launched.
		/// </summary>
		public static Assembly App { get; set; }

		/// <summary>
		/// The ids are fixed here; nothing is renumbered at run time.
		/// </summary>
		public static void UpdateIdValues() { }

		static FieldInfo[] Fields(string kind) =>
			App.GetTypes().First(type => type.Name == kind && type.DeclaringType?.Name == "Resource").GetFields();

		public static int Id(string kind, string name) => (int)Fields(kind).First(field => field.Name == name).GetRawConstantValue();

		public static string Name(string kind, int id) => Fields(kind).First(field => (int)field.GetRawConstantValue() == id).Name;
	}
}
