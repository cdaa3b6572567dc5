// Stand-in for the mail server of the Email_Pop settings (an outside SMTP server): an SMTP server on
// 127.0.0.1 (NuGet SmtpServer) that accepts every message, with or without a login, and writes it as a
// .eml file into a folder, where the tests and a developer read it back.
//   dotnet Smtp.dll --port 2525 --dir .run/mail
using System.Buffers;
using System.Net;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

int port = 2525;
string dir = "mail";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    else if (args[i] == "--dir") dir = args[i + 1];
}
Directory.CreateDirectory(dir);

var options = new SmtpServerOptionsBuilder()
    .ServerName("127.0.0.1")
    .Endpoint(b => b.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).AllowUnsecureAuthentication(true).AuthenticationRequired(false))
    .Build();
var services = new SmtpServer.ComponentModel.ServiceProvider();
services.Add(new FolderStore(dir));
services.Add(new AnyUser());
var server = new SmtpServer.SmtpServer(options, services);
Console.WriteLine($"SMTP stand-in listening on 127.0.0.1:{port}, writing to {Path.GetFullPath(dir)}");
await server.StartAsync(CancellationToken.None);

/// <summary>Writes each message, as received, to DIR/yyyyMMddHHmmssfff-N.eml.</summary>
class FolderStore : MessageStore
{
    readonly string dir;
    int count;
    public FolderStore(string dir) { this.dir = dir; }

    public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
        ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
    {
        string name = $"{DateTime.Now:yyyyMMddHHmmssfff}-{Interlocked.Increment(ref count)}.eml";
        string tmp = Path.Combine(dir, name + ".tmp");
        await using (var file = File.Create(tmp))
        {
            foreach (var part in buffer)
            {
                await file.WriteAsync(part, cancellationToken);
            }
        }
        File.Move(tmp, Path.Combine(dir, name));
        Console.WriteLine($"{name}: from {transaction.From?.User}@{transaction.From?.Host} to {string.Join(", ", transaction.To.Select(t => t.User + "@" + t.Host))}");
        return SmtpResponse.Ok;
    }
}

/// <summary>Takes any login: the settings page's account and password are sent as they are.</summary>
class AnyUser : UserAuthenticator
{
    public override Task<bool> AuthenticateAsync(ISessionContext context, string user, string password, CancellationToken cancellationToken)
        => Task.FromResult(true);
}
