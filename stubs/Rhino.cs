// A stand-in for Rhino and RhinoCommon, not Rhino: only what the CydeLix plug-in calls, and a
// host that loads a plug-in and runs the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Reflection;
using Rhino.Commands;
using Rhino.PlugIns;

namespace Rhino
{
  public class RhinoDoc { }

  public static class RhinoApp
  {
    /// <summary>Scripting objects of the loaded plug-ins; the host loads Grasshopper at its start.</summary>
    public static readonly Dictionary<string, object> PlugInObjects = new Dictionary<string, object> { { "Grasshopper", new Grasshopper.Player() } };
    public static readonly Dictionary<string, Command> Commands = new Dictionary<string, Command>();

    /// <summary>
    /// Writes to standard output in this stub, unlike Rhino, which prints the message on its
    /// command line.
    /// </summary>
    public static void WriteLine(string message) { Console.WriteLine(message); }

    public static object GetPlugInObject(string plugin)
    {
      return PlugInObjects.ContainsKey(plugin) ? PlugInObjects[plugin] : null;
    }

    public static LoadReturnCode LoadPlugIn(string path)
    {
      var types = Assembly.LoadFrom(path).GetTypes();
      foreach (var type in types)
        if (type.IsSubclassOf(typeof(PlugIn)))
        {
          string message = "";
          var rc = ((PlugIn)Activator.CreateInstance(type)).OnLoad(ref message);
          if (rc != LoadReturnCode.Success)
          {
            Console.WriteLine(rc + ": " + message);
            return rc;
          }
        }
      foreach (var type in types)
        if (type.IsSubclassOf(typeof(Command)))
        {
          var command = (Command)Activator.CreateInstance(type);
          Commands[command.EnglishName] = command;
        }
      return LoadReturnCode.Success;
    }

    public static Result? RunCommand(string name, RhinoDoc doc)
    {
      if (!Commands.ContainsKey(name))
      {
        Console.WriteLine("Unknown command: " + name);
        return null;
      }
      var result = Commands[name].RunCommand(doc, RunMode.Interactive);
      Console.WriteLine(name + ": " + result);
      return result;
    }

    static void Main(string[] args)
    {
      if (LoadPlugIn(args[0]) != LoadReturnCode.Success)
        return;
      var doc = new RhinoDoc();
      string line;
      while ((line = Console.ReadLine()) != null)
        RunCommand(line.Trim(), doc);
    }
  }
}

namespace Rhino.Commands
{
  public enum Result { Success, Failure }
  public enum RunMode { Interactive }
  public enum Style { ScriptRunner }

  public class CommandStyleAttribute : Attribute
  {
    public CommandStyleAttribute(Style styleFlags) { }
  }

  public abstract class Command
  {
    public abstract string EnglishName { get; }
    protected internal abstract Result RunCommand(RhinoDoc doc, RunMode mode);
  }
}

namespace Rhino.PlugIns
{
  public enum LoadReturnCode { Success, ErrorNoDialog }

  public abstract class PlugIn
  {
    protected internal virtual LoadReturnCode OnLoad(ref string errorMessage) { return LoadReturnCode.Success; }
  }
}

namespace Rhino.Geometry
{
  /// <summary>
  /// Has no members in this stub, unlike RhinoCommon's Point3d, which holds X, Y and Z coordinates.
  /// </summary>
  public struct Point3d { }
}
