// Stands in for the LAN licence server host, which is not rebuilt here: it holds the plug-in as
// the host does, prints its identity, and adds or deletes the licences named on the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using CS_LANZoo;
using ZooPlugin;

IZooPlugin3 plugin = new CS_LANZooPlugin();
Console.WriteLine($"{plugin.ProductTitle()} (ZooPluginId {plugin.ZooPluginId()}, RhinoPluginId {plugin.RhinoPluginId()})");
Console.WriteLine($"{plugin.Organization()}, {plugin.Address()}, {plugin.Country()}");
Console.WriteLine($"Email {plugin.Email()}, Phone {plugin.Phone()}, Fax {plugin.Fax()}, Web {plugin.Web()}");
Console.WriteLine($"Key mask {plugin.ProductKeyTextMask()}, released {plugin.IsReleased}");

string command = args.Length > 0 ? args[0] : "";
if (command != "add" && command != "delete")
{
    Console.Error.WriteLine("usage: add KEY... | delete KEY...");
    return args.Length == 0 ? 0 : 1;
}
for (int i = 1; i < args.Length; i++)
{
    if (command == "add")
    {
        int iRet = plugin.ValidateProductKeyUI(args[i], out string validatedKey, out List<string> clusterSerialNumbers);
        Console.WriteLine($"add \"{args[i]}\": {iRet}, validated key \"{validatedKey}\", cluster serial numbers [{string.Join(", ", clusterSerialNumbers)}]");
        if (iRet != 0)
            Console.WriteLine(plugin.FormatErrorMessage(iRet, CultureInfo.CurrentUICulture));
    }
    else
    {
        int iRet = plugin.OnDeleteLicense(args[i], out string errorMessage);
        Console.WriteLine($"delete \"{args[i]}\": {iRet} {errorMessage}");
    }
}
return 0;
