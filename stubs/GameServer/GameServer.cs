// Stands in for the game's HTTP API server: the nine /api/v1 endpoints that APINetwork calls,
// on 127.0.0.1, with accounts, units and rents kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer : IDisposable {

	public class Account {
		public string AccountId;
		public string Username;
		public string Device;
	}

	public class Unit {
		public int Id;
		public string AccountId;
		public int Type;
		public int Level;
		public int LevelSkill;
		public string Class;
		public string Name;
		public int NormalDamage;
		public int NormalHp;
		public int Status;
	}

	public class Rent {
		public int Id;
		public int UnitId;
		public string OwnerAccountId;
		public string RenterAccountId;
		public string UnitName;
		public int BattleStatus;
		public bool Collected;
	}

	private const string ApiPrefix = "/api/v1";
	private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	private readonly object sync = new object();
	private readonly List<Account> accounts = new List<Account>();
	private readonly List<Unit> units = new List<Unit>();
	private readonly List<Rent> rents = new List<Rent>();
	private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
	private int lastUnitId;
	private int lastRentId;

	private HttpListener listener;
	private Thread thread;

	public int Port { get; private set; }

	public string Url {
		get { return "http://127.0.0.1:" + Port; }
	}

	/// <summary>Copies of the lists, in the order the records were made.</summary>
	public List<Account> Accounts {
		get { lock (sync) { return new List<Account>(accounts); } }
	}

	public List<Unit> Units {
		get { lock (sync) { return new List<Unit>(units); } }
	}

	public List<Rent> Rents {
		get { lock (sync) { return new List<Rent>(rents); } }
	}

	public static void Main(string[] args) {
		GameServer server = new GameServer();
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine("GameServer listening on " + server.Url);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Listens on 127.0.0.1:port; port 0 takes a free one (see Port).</summary>
	public void Start(int port) {
		if (port == 0) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener = new HttpListener();
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		thread = new Thread(Listen);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop() {
		if (listener != null) {
			listener.Close();
			listener = null;
		}
	}

	public void Dispose() {
		Stop();
	}

	void Listen() {
		HttpListener current = listener;
		while (true) {
			HttpListenerContext context;
			try {
				context = current.GetContext();
			} catch (Exception) {
				return;
			}
			int status;
			string body;
			try {
				status = Handle(context.Request, out body);
			} catch (Exception e) {
				status = 500;
				body = JsonSerializer.Serialize(new { error = e.Message });
			}
			try {
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			} catch (Exception) {
			}
		}
	}

	int Handle(HttpListenerRequest request, out string body) {
		string verb = request.Headers["X-HTTP-Method-Override"];
		if (string.IsNullOrEmpty(verb)) {
			verb = request.HttpMethod;
		}
		verb = verb.ToUpperInvariant();

		string path = request.Url.AbsolutePath;
		NameValueCollection form;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
			form = HttpUtility.ParseQueryString(reader.ReadToEnd());
		}

		lock (sync) {
			if (verb == "POST" && path == ApiPrefix + "/users") {
				return SignUp(form, out body);
			}
			if (verb == "POST" && path == ApiPrefix + "/login") {
				return Login(form, out body);
			}

			Account account = AccountOfToken(request.Headers["Authorization"]);
			if (account == null) {
				body = JsonSerializer.Serialize(new { error = "Unauthorized" });
				return 401;
			}

			if (verb == "GET" && path == ApiPrefix + "/delete-all-units") {
				units.RemoveAll(u => u.AccountId == account.AccountId);
				return Ok(new { }, out body);
			}
			if (verb == "POST" && path == ApiPrefix + "/units") {
				Unit unit = new Unit();
				unit.Id = ++lastUnitId;
				unit.AccountId = account.AccountId;
				FillUnit(unit, form);
				units.Add(unit);
				return Ok(new { id = unit.Id }, out body);
			}
			if ((verb == "PUT" || verb == "DELETE") && path.StartsWith(ApiPrefix + "/units/")) {
				int id;
				Unit unit = null;
				if (int.TryParse(path.Substring((ApiPrefix + "/units/").Length), out id)) {
					unit = units.Find(u => u.Id == id && u.AccountId == account.AccountId);
				}
				if (unit == null) {
					return NotFound(out body);
				}
				if (verb == "PUT") {
					FillUnit(unit, form);
					return Ok(new { id = unit.Id }, out body);
				}
				units.Remove(unit);
				return Ok(new { }, out body);
			}
			if (verb == "GET" && path.StartsWith(ApiPrefix + "/units-for-renting/")) {
				return Ok(UnitsForRenting(account), out body);
			}
			if (verb == "POST" && path == ApiPrefix + "/rent-unit") {
				int unitId = int.Parse(form["unit_id"]);
				Unit unit = units.Find(u => u.Id == unitId);
				if (unit == null) {
					return NotFound(out body);
				}
				Rent rent = new Rent();
				rent.Id = ++lastRentId;
				rent.UnitId = unit.Id;
				rent.OwnerAccountId = unit.AccountId;
				rent.RenterAccountId = account.AccountId;
				rent.UnitName = unit.Name;
				rent.BattleStatus = int.Parse(form["battle_status"]);
				rents.Add(rent);
				return Ok(new { id = rent.Id }, out body);
			}
			if (verb == "GET" && path == ApiPrefix + "/get-rent-unit-infor-to-receive-coin") {
				List<object> list = new List<object>();
				foreach (Rent rent in rents) {
					if (rent.OwnerAccountId == account.AccountId && !rent.Collected) {
						list.Add(new {
							battle_status = rent.BattleStatus.ToString(),
							username = FindAccount(rent.RenterAccountId).Username,
							unit_name = rent.UnitName
						});
					}
				}
				return Ok(list, out body);
			}
			if (verb == "GET" && path == ApiPrefix + "/receive-coin") {
				int count = 0;
				foreach (Rent rent in rents) {
					if (rent.OwnerAccountId == account.AccountId && !rent.Collected) {
						rent.Collected = true;
						count++;
					}
				}
				return Ok(count.ToString(), out body);
			}
			if (verb == "POST" && path == ApiPrefix + "/update-username") {
				account.Username = form["username"];
				return Ok(new { }, out body);
			}
		}
		return NotFound(out body);
	}

	int SignUp(NameValueCollection form, out string body) {
		Account account = new Account();
		account.AccountId = Guid.NewGuid().ToString("N");
		account.Username = form["username"];
		account.Device = form["device"];
		accounts.Add(account);
		return Ok(new { account_id = account.AccountId }, out body);
	}

	int Login(NameValueCollection form, out string body) {
		Account account = FindAccount(form["account_id"]);
		if (account == null) {
			body = JsonSerializer.Serialize(new { error = "Unknown account" });
			return 401;
		}
		string token = Guid.NewGuid().ToString("N");
		tokens[token] = account.AccountId;
		return Ok(new { token = token }, out body);
	}

	/// <summary>
	/// Up to six units of one other player (the first, in sign-up order, that has any), since the
	/// game names the owner after the first entry. The stage in the path is not used.
	/// </summary>
	List<object> UnitsForRenting(Account caller) {
		List<object> list = new List<object>();
		foreach (Account owner in accounts) {
			if (owner.AccountId == caller.AccountId) {
				continue;
			}
			foreach (Unit unit in units) {
				if (unit.AccountId == owner.AccountId && list.Count < 6) {
					list.Add(new {
						username = owner.Username,
						type = unit.Type,
						name = unit.Name,
						normal_damage = unit.NormalDamage,
						normal_hp = unit.NormalHp,
						level = unit.Level,
						level_skill = unit.LevelSkill,
						id = unit.Id
					});
				}
			}
			if (list.Count > 0) {
				break;
			}
		}
		return list;
	}

	void FillUnit(Unit unit, NameValueCollection form) {
		unit.Type = int.Parse(form["type"]);
		unit.Level = int.Parse(form["level"]);
		unit.LevelSkill = int.Parse(form["level_skill"]);
		unit.Class = form["class"];
		unit.Name = form["name"];
		unit.NormalDamage = int.Parse(form["normal_damage"]);
		unit.NormalHp = int.Parse(form["normal_hp"]);
		unit.Status = int.Parse(form["status"]);
	}

	Account AccountOfToken(string authorization) {
		const string bearer = "Bearer ";
		string accountId;
		if (authorization == null || !authorization.StartsWith(bearer)
			|| !tokens.TryGetValue(authorization.Substring(bearer.Length), out accountId)) {
			return null;
		}
		return FindAccount(accountId);
	}

	Account FindAccount(string accountId) {
		return accounts.Find(a => a.AccountId == accountId);
	}

	int Ok(object data, out string body) {
		body = JsonSerializer.Serialize(new { data = data }, jsonOptions);
		return 200;
	}

	int NotFound(out string body) {
		body = JsonSerializer.Serialize(new { error = "Not found" });
		return 404;
	}
}
