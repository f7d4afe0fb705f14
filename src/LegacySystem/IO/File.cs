/*
 * Declares an empty File class in LegacySystem.IO that has only a parameterless constructor.
 */
using System.IO;

namespace LegacySystem.IO{
	public class File {
		public File(){}
	}
}
