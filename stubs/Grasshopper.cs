// A stand-in for Grasshopper and GH_IO, not Grasshopper: only what the CydeLix command calls. An
// archive is XML with one element a chunk, named as the chunk; its binary form is that XML as UTF-8.
using System.Text;
using System.Xml.Linq;
using GH_IO;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Commands;

namespace GH_IO
{
  public interface GH_ISerializable
  {
    void Read(XElement chunk);
  }
}

namespace GH_IO.Serialization
{
  public class GH_Archive
  {
    XElement _root;

    public void Deserialize_Xml(string xml) { _root = XElement.Parse(xml); }

    public void Deserialize_Binary(byte[] data) { Deserialize_Xml(Encoding.UTF8.GetString(data)); }

    public void ExtractObject(GH_ISerializable obj, string name) { obj.Read(_root.Element(name)); }
  }
}

namespace Grasshopper.Kernel
{
  public class GH_Document : GH_ISerializable
  {
    internal string Name;
    internal bool SolutionExpired = true;
    internal int Solutions;

    public void Read(XElement chunk) { Name = (string)chunk.Attribute("Name"); }

    public void ExpireSolution() { SolutionExpired = true; }
  }
}

namespace Grasshopper
{
  /// <summary>Grasshopper's scripting object, the player.</summary>
  public class Player
  {
    public Result RunAsCommand(GH_Document definition, Command command, RhinoDoc doc, RunMode mode)
    {
      if (definition.SolutionExpired)
      {
        definition.Solutions++;
        definition.SolutionExpired = false;
      }
      RhinoApp.WriteLine(command.EnglishName + " ran definition " + definition.Name + ", solution " + definition.Solutions);
      return Result.Success;
    }
  }
}

namespace Grasshopper.Kernel.Data
{
  public class GH_Path { }
}
