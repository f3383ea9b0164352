/*
 * Defines the Rhino plug-in class, whose OnLoad passes through the base load result and prints a
 * welcome message only when that text isn't blank.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.PlugIns;
namespace CompilerPlugin {
	/// <summary>initialize compiler plugin</summary>
	public class CompilerPlugin : PlugIn{

		private static bool librariesLoaded;

		/// <summary>
		/// A static flag makes this body run at most once per process.
		/// </summary>
		internal static void LoadLibraries() {
			if (librariesLoaded)
				return;

			librariesLoaded = true;

		}

		protected override Rhino.PlugIns.LoadReturnCode OnLoad(ref string errorMessage) {
			LoadReturnCode rc = base.OnLoad(ref errorMessage);

			String welcomeMessage = "";
			if (!String.IsNullOrWhiteSpace(welcomeMessage))
				Rhino.RhinoApp.WriteLine(welcomeMessage);

			return rc;
		}
	}
}
