using System;
using System.IO;
using System.Reflection;
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;
using Xunit;

public class CydeLixTests
{
  readonly StringWriter output = new StringWriter();
  readonly LoadReturnCode loaded;

  public CydeLixTests()
  {
    Console.SetOut(output);
    loaded = RhinoApp.LoadPlugIn(typeof(Command_CydeLix).Assembly.Location);
  }

  [Fact]
  public void LoadingThePlugInRegistersCydeLix()
  {
    Assert.Equal(LoadReturnCode.Success, loaded);
    Assert.IsType<Command_CydeLix>(RhinoApp.Commands["CydeLix"]);
  }

  [Fact]
  public void CydeLixRunsTheEmbeddedDefinitionAndRecomputesItEachRun()
  {
    var doc = new RhinoDoc();
    // The stub player counts a solution only while the definition is expired, and the count is
    // kept on the definition, so "solution 2" needs the same definition, expired again, on the
    // second run.
    Assert.Equal(Result.Success, RhinoApp.RunCommand("CydeLix", doc));
    Assert.Equal(Result.Success, RhinoApp.RunCommand("CydeLix", doc));
    var log = output.ToString();
    Assert.Contains("CydeLix ran definition CydeLix, solution 1", log);
    Assert.Contains("CydeLix ran definition CydeLix, solution 2", log);
  }

  [Fact]
  public void CydeLixFailsWithoutThePlayer()
  {
    var player = RhinoApp.PlugInObjects["Grasshopper"];
    RhinoApp.PlugInObjects["Grasshopper"] = new object();
    try
    {
      Assert.Equal(Result.Failure, RhinoApp.RunCommand("CydeLix", new RhinoDoc()));
      Assert.Contains("GrasshopperPlayer functionality not found", output.ToString());
    }
    finally
    {
      RhinoApp.PlugInObjects["Grasshopper"] = player;
    }
  }

  [Fact]
  public void DecryptStringRejectsNullAndReturnsEmptyForEmpty()
  {
    var decrypt = typeof(Command_CydeLix).GetMethod("DecryptString", BindingFlags.NonPublic | BindingFlags.Instance);
    var command = new Command_CydeLix();
    // Invoke wraps what the method throws in a TargetInvocationException.
    var error = Assert.Throws<TargetInvocationException>(() => decrypt.Invoke(command, new object[] { null }));
    Assert.IsType<ArgumentNullException>(error.InnerException);
    Assert.Equal("", decrypt.Invoke(command, new object[] { "" }));
  }
}
