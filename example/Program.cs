// Starts the libraries as the desktop program does, then records the files that one QQ user sent:
//   dotnet run --project example -- <QQ> <昵称> <文件>...
using System;
using System.IO;
using WeltaRa.Model;
using WeltaRa.Service;
using WeltaRa.Util;

if (args.Length < 3)
{
    Console.WriteLine("usage: WeltaRa.Example <QQ> <nickname> <file>...");
    return;
}

AppDbContext.DB_CONNECTION_STRING = "Data Source=WeltaRa.db";
AppDbContext.Init();
BindConfig.Init();
QQData.Init();

var users = new UserService();
var assets = new AssetService();
if (!users.IsExist(args[0]))
{
    users.Add(new UserModel { Uid = args[0], Name = args[1], AddTime = DateTime.Now, IsEnabled = true });
}
for (var i = 2; i < args.Length; i++)
{
    var file = new FileInfo(args[i]);
    int tid = 0;
    string icon = null;
    FileExts.Parse(file.Extension, ref tid, ref icon);
    assets.Add(new AssetModel
    {
        Name = file.Name, Path = file.FullName, Size = file.Length, Ext = file.Extension, Tid = tid,
        ReceiveId = args[0], Receiver = args[1], AddTime = DateTime.Now, IsEnabled = true,
    });
}
foreach (var a in assets.List(new SearchModel { Uid = args[0] }))
{
    Console.WriteLine($"{a.Id}\t{a.AddTime:yyyy-MM-dd HH:mm}\t{(FileTypes)a.Tid}\t{a.Size}\t{a.Path}");
}
Console.WriteLine($"今天: {assets.Total()}");
