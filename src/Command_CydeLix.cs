/*
 * Defines a Rhino command that, on its first run, reads an encrypted resource, decrypts it and
 * deserializes it into a Grasshopper document kept in _ghDoc. Each run expires that document's
 * solution and passes it to the Grasshopper plug-in's RunAsCommand method, found by reflection,
 * returning its result as the command result.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.PlugIns;

using GH_IO;
using GH_IO.Serialization;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;


// Suppressing these warnings may help you to keep the default csc.rsp rules.
#pragma warning disable 1573, 1591, 1712


/// <summary>
/// This class will be instantiated on demand by the Script Editor.
/// </summary>
[Rhino.Commands.CommandStyle(Rhino.Commands.Style.ScriptRunner)]
public class Command_CydeLix : Rhino.Commands.Command
{
  string _definitionName ="CydeLix.gh";
  GH_Document _ghDoc;
   public override string EnglishName
   {
     get { return "CydeLix"; }
   }

   protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
   {
    
    // The document is built only once per command instance, so later runs skip reading and
    // decrypting the resource and reuse the cached _ghDoc.
    if(_ghDoc==null){
		GH_Archive archive = new GH_Archive();
		ResourceManager manager = new ResourceManager("ScriptCode", System.Reflection.Assembly.GetExecutingAssembly());
        string file_data= manager.GetString("CydeLix");
        file_data = DecryptString(file_data);

        // The definition name's extension picks the format: a .gh name means the decrypted text is
        // Base64 of a binary archive, and any other name is parsed as XML.
        if (_definitionName.EndsWith(".gh", StringComparison.OrdinalIgnoreCase)) {
            byte[] file_bytes= System.Convert.FromBase64String(file_data);
            archive.Deserialize_Binary(file_bytes);
        }else {
            archive.Deserialize_Xml(file_data);
        }

        _ghDoc = new GH_Document();
        // attach the data to the document
        archive.ExtractObject(_ghDoc, "Definition");
    }
    object ghapp = Rhino.RhinoApp.GetPlugInObject("Grasshopper");
    // Reflection lets a missing method yield a Failure result with a message instead of a hard
    // dependency on it.
    MethodInfo run_as_command = ghapp.GetType().GetMethod("RunAsCommand");

    if (run_as_command == null) {
        Rhino.RhinoApp.WriteLine("GrasshopperPlayer functionality not found. Make sure you are runninng at least Rhino 7");
        return Rhino.Commands.Result.Failure;
    }
    // Expiring forces a fresh solve on every run instead of reusing the previous run's outputs.
    _ghDoc.ExpireSolution();
    return (Rhino.Commands.Result)run_as_command.Invoke(ghapp, new object[] { _ghDoc, this, doc, mode });
}



/// <summary>
/// Turns Base64 text into bytes, decrypts them with AES-128 in CBC mode with PKCS7 padding, then
/// decodes the result as UTF-8; null input throws and empty input returns empty.
/// </summary>
string DecryptString(string text){
    if (text == null){
      throw new ArgumentNullException("text");
    }
    if (text.Length==0){
        return string.Empty;
    }
    byte[] input = System.Convert.FromBase64String(text);
    var rijndaelKey= new System.Security.Cryptography.RijndaelManaged();
    rijndaelKey.KeySize = 128;
    rijndaelKey.BlockSize = 128;
    var magic = new System.Guid("00000000-0000-0000-0000-000000000000");
    rijndaelKey.Key = magic.ToByteArray();
    rijndaelKey.IV = magic.ToByteArray();
    rijndaelKey.Mode = System.Security.Cryptography.CipherMode.CBC;
    rijndaelKey.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
    System.Security.Cryptography.ICryptoTransform dec = rijndaelKey.CreateDecryptor();

    byte[] resultArray = dec.TransformFinalBlock(input, 0, input.Length);

    return System.Text.Encoding.UTF8.GetString(resultArray);
}

}
