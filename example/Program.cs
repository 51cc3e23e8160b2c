using System;
using System.IO;
using N7z;
using Velnetro.Common;

// Usage: dotnet run --project example -- <archive.7z> <output folder>
if (args.Length != 2)
{
    Console.Error.WriteLine("usage: <archive.7z> <output folder>");
    // Exit code 2 is for wrong usage, and 1 for every runtime failure.
    return 2;
}

// Both paths are resolved now, while the working folder is still the caller's. Relative arguments
// would otherwise resolve inside the output folder.
var archivePath = Path.GetFullPath(args[0]);
var outputFolder = Path.GetFullPath(args[1]);

var check = FileHelper.CheckOutputFolder(outputFolder);
if (check != FileHelper.CheckOutputFoldeResult.Success)
{
    Console.Error.WriteLine($"output folder: {check}");
    return 1;
}

using (var archive = File.OpenRead(archivePath))
{
    if (!N7zdec.ReadFileStreamInfo(archive, out var info))
    {
        Console.Error.WriteLine("not a readable 7z archive");
        return 1;
    }
    Console.WriteLine("Entries:");
    foreach (var entry in info.entries)
    {
        Console.WriteLine((entry.isDirectory ? "  [dir]  " : "  [file] ") + entry.name);
    }
}

// Extract-all writes into the working folder.
Directory.CreateDirectory(outputFolder);
Directory.SetCurrentDirectory(outputFolder);
using (var archive = File.OpenRead(archivePath))
{
    if (!N7zdec.DecodeFileStream(archive, out _))
    {
        Console.Error.WriteLine("extraction failed");
        return 1;
    }
}

Console.WriteLine("Extracted:");
FileHelper.ForeachNode(outputFolder, node =>
{
    var size = node is FileInfo file ? $" ({file.Length} bytes)" : "";
    // The walk starts with the output folder itself. It is printed as "." and every other node
    // relative to that folder.
    var name = node.FullName == outputFolder ? "." : FileHelper.GetRelativePath(node.FullName, outputFolder);
    Console.WriteLine("  " + name + size);
    return true;
});
return 0;
