// Stand-in for the game's server (not rebuilt): a small local HTTPS service on 127.0.0.1 that answers each
// request the game's ServerRequest posts with a plain well-formed answer of the shape its caller reads,
// built from the request's own fields. It keeps nothing between requests: a load of the player's data
// finds nothing stored, gifts, inbox messages, races and their rewards are absent, and the server's rules
// leave the game's own in force. A machine's update names a bundle url on this service, whose answer is
// an empty bundle (the machine's art is not shipped: a blank placeholder).
//
// ServerRequest always posts to https://HOST/<page>, so the service speaks TLS with a certificate for
// "localhost" that it makes at start and writes, as PEM, to MELRIRIA_SERVER_CERT (default
// <temp>/melriria-gameserver.pem); a client trusts it when SSL_CERT_FILE names that file.
// Port: MELRIRIA_SERVER_PORT (default 5088). It stops by itself after MELRIRIA_SERVER_LIFETIME seconds
// (default 3600), or when its standard input closes if started with --until-stdin-closes.
// The whole file is behind GAMESERVER (defined by GameServer.csproj), so the game's own build, whose glob takes in
// stubs/**, compiles nothing of it.
#if GAMESERVER
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class Program
	{
		public const int DefaultPort = 5088;

		public static int Main(string[] args)
		{
			int port = ReadInt("MELRIRIA_SERVER_PORT", DefaultPort);
			int lifetime = ReadInt("MELRIRIA_SERVER_LIFETIME", 3600);
			string certPath = Environment.GetEnvironmentVariable("MELRIRIA_SERVER_CERT");
			if (string.IsNullOrEmpty(certPath)) certPath = Path.Combine(Path.GetTempPath(), "melriria-gameserver.pem");

			X509Certificate2 certificate = MakeCertificate();
			File.WriteAllText(certPath, certificate.ExportCertificatePem() + "\n");

			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(args);
			builder.Logging.ClearProviders();
			builder.WebHost.ConfigureKestrel(options =>
			{
				options.Listen(System.Net.IPAddress.Loopback, port, listen => listen.UseHttps(certificate));
			});
			WebApplication app = builder.Build();
			app.MapPost("/{page}", (Func<HttpContext, string, Task>)Answer);
			app.MapGet("/" + BundlesFolder + "/{file}", (Func<HttpContext, string, Task>)AnswerBundle);

			using (CancellationTokenSource stop = new CancellationTokenSource(TimeSpan.FromSeconds(lifetime)))
			{
				if (Array.IndexOf(args, "--until-stdin-closes") >= 0)
				{
					new Thread(() => { try { while (Console.In.Read() >= 0) { } } catch (IOException) { } stop.Cancel(); }) { IsBackground = true }.Start();
				}
				// A kill (SIGTERM) reaches the host, which asks the app to stop.
				app.Lifetime.ApplicationStopping.Register(stop.Cancel);
				app.StartAsync(stop.Token).GetAwaiter().GetResult();
				Console.WriteLine("GameServer: listening on https://localhost:" + port + " (certificate " + certPath + ")");
				try { Task.Delay(Timeout.Infinite, stop.Token).GetAwaiter().GetResult(); }
				catch (OperationCanceledException) { }
				app.StopAsync().GetAwaiter().GetResult();
			}
			Console.WriteLine("GameServer: stopped");
			return 0;
		}

		static int ReadInt(string variable, int fallback)
		{
			int value;
			string text = Environment.GetEnvironmentVariable(variable);
			return !string.IsNullOrEmpty(text) && int.TryParse(text, out value) ? value : fallback;
		}

		static X509Certificate2 MakeCertificate()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
				names.AddDnsName("localhost");
				request.CertificateExtensions.Add(names.Build());
				request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
				request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyCertSign, false));
				request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
				using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
				{
					// Kestrel needs the key in a form the platform can use: round-trip through PKCS#12.
					return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pkcs12), null);
				}
			}
		}

		static async Task Answer(HttpContext context, string page)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			if (context.Request.HasFormContentType)
			{
				IFormCollection form = await context.Request.ReadFormAsync();
				foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> field in form)
				{
					fields[field.Key] = field.Value.ToString();
				}
			}
			foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> field in context.Request.Query)
			{
				fields[field.Key] = field.Value.ToString();
			}
			Dictionary<string, object> answer = AnswerFor(page, fields, context.Request.Host.Value);
			Console.WriteLine("GameServer: " + page + " (" + fields.Count + " fields)");
			context.Response.ContentType = "application/json";
			await context.Response.WriteAsync(JsonSerializer.Serialize(answer));
		}

		static async Task AnswerBundle(HttpContext context, string file)
		{
			Console.WriteLine("GameServer: bundle " + file);
			context.Response.ContentType = "application/octet-stream";
			await context.Response.Body.FlushAsync();
		}

		static string Field(Dictionary<string, string> fields, string name)
		{
			string value;
			return fields.TryGetValue(name, out value) ? value : string.Empty;
		}

		const string BundlesFolder = "bundles";

		/// <summary>The answer to one page, in the shape its caller in the game reads; host is the address the request came to.</summary>
		public static Dictionary<string, object> AnswerFor(string page, Dictionary<string, string> fields, string host)
		{
			Dictionary<string, object> answer = new Dictionary<string, object>();
			switch (page)
			{
				case "login.php":
					// ConnectionStage: a known device may go on to the first stage.
					answer["isvalid"] = !string.IsNullOrEmpty(Field(fields, "deviceId"));
					break;
				case "loadplayerprefs.php":
					// Nothing is kept here, so the device's own preferences stay as they are.
					answer["success"] = true;
					answer["device_id"] = Field(fields, "deviceId");
					answer["prefs"] = new Dictionary<string, object>();
					answer["extra_data"] = new object[0];
					break;
				case "saveplayerprefs.php":
					answer["success"] = true;
					answer["device_id"] = Field(fields, "deviceId");
					answer["saved"] = CountPrefs(Field(fields, "prefs"));
					break;
				case "saveextraplayerprefs.php":
					answer["success"] = true;
					answer["data_type"] = Field(fields, "data_type");
					break;
				case "getinterstitial.php":
					// MelriRiaAdNetwork: no in-house interstitial to show.
					answer["interstitials"] = new object[0];
					break;
				case "getcoinstore.php":
					// CoinStoreManager: no pack on sale from here, so the store keeps the game's own.
					answer["success"] = true;
					answer["packs"] = new object[0];
					break;
				case "specialgift.php":
					answer["isgift"] = false;
					break;
				case "getgameconstants.php":
					// The machine keeps its own odds.
					answer["override"] = false;
					break;
				case "getfeaturedmachine.php":
					answer["machines"] = new string[0];
					answer["claimed_machines"] = new Dictionary<string, int>();
					break;
				case "getpandatrailrewardsdata.php":
					answer["success"] = true;
					break;
				case "trailplayerinformation.php":
					answer["success"] = true;
					answer["action"] = Field(fields, "action");
					if (fields.ContainsKey("challenge_id")) answer["challenge_id"] = Field(fields, "challenge_id");
					if (fields.ContainsKey("trail_id")) answer["trail_id"] = Field(fields, "trail_id");
					answer["friends"] = new object[0];
					answer["players"] = new object[0];
					break;
				case "PandaRace.php":
					// RaceManager: no race runs here, so a poll finds none, an update has no race to
					// update and a reward is none the game pays (it pays only reward type 0, coins).
					answer["race_action"] = Field(fields, "race_action");
					switch (Field(fields, "race_action"))
					{
						case "update":
							answer["updateSuccess"] = false;
							break;
						case "reward":
							answer["reward_type"] = -1;
							break;
						default:
							answer["couldNotFindRace"] = true;
							break;
					}
					break;
				case "getupdates.php":
					// AssetBundleManager downloads the stage's bundle from "url".
					answer["url"] = "https://" + host + "/" + BundlesFolder + "/" + Field(fields, "stage") + ".unity3d";
					break;
				case "getinbox.php":
					// InboxService: no message waits.
					answer["success"] = true;
					answer["messages"] = new object[0];
					break;
				case "getvideoadinfo.php":
					// AdManager: no video is offered.
					answer["show"] = false;
					break;
				case "getpopularmachines.php":
					// The lobby's tab provider: no machine was played here, so the lobby keeps its own order.
					answer["success"] = true;
					answer["machines"] = new string[0];
					break;
				default:
					// reportevent.php, getappsettings.php, sendfbnotification.php, send_form_email.php and the
					// rest: a plain acknowledgement that changes nothing in the game.
					answer["success"] = true;
					if (fields.ContainsKey("action")) answer["action"] = Field(fields, "action");
					if (fields.ContainsKey("event_tag")) answer["event_tag"] = Field(fields, "event_tag");
					break;
			}
			return answer;
		}

		static int CountPrefs(string prefs)
		{
			if (string.IsNullOrEmpty(prefs)) return 0;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(prefs))
				{
					int count = 0;
					if (document.RootElement.ValueKind == JsonValueKind.Object)
						foreach (JsonProperty unused in document.RootElement.EnumerateObject()) count++;
					return count;
				}
			}
			catch (JsonException)
			{
				return 0;
			}
		}
	}
}
#endif
