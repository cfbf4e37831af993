// A stand-in for the game's server: login, update, getrankprize and getranking, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStub
{
	public class GameServer
	{
		// One player, keyed by the decoded uid.
		class Player
		{
			public string Name = string.Empty;
			public string Award = string.Empty;
			public int Login;
			public long Hearts;
			public long FirstSeq;		// order of the first update ever (tie-break for the total ranking)
			public DateTime Week;		// Monday of the week of WeekBase, MinValue before any update
			public long WeekBase;		// heart total at the first update of that week
			public long WeekSeq;		// order of that first update (tie-break for the weekly ranking)
			public DateTime LastDay;	// local day of the latest update
			public DateTime PrizeWeek;	// week in which getrankprize was called
		}

		// Clock, local time; tests may replace it to step to another day or week.
		public Func<DateTime> Now = () => DateTime.Now;
		public int NoticeId = 1;
		public string NoticeText = "Welcome back";

		static readonly Encoding Strict = new UTF8Encoding(false, true);
		readonly Dictionary<string,Player> players = new Dictionary<string,Player>();
		readonly object sync = new object();
		long seq;
		HttpListener listener;
		Thread loop;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		// Starts listening on 127.0.0.1:port; port 0 picks a free port (see Port).
		public static GameServer Start(int port){
			GameServer server = new GameServer();
			server.Listen(port);
			return server;
		}

		public void Listen(int port){
			if(port == 0){
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Prefixes.Add("http://localhost:" + port + "/");	// same socket; other Host names get 404
			listener.Start();
			loop = new Thread(Serve){ IsBackground = true, Name = "GameServer" };
			loop.Start();
		}

		public void Stop(){
			if(listener == null) return;
			listener.Close();
			loop.Join(2000);
			listener = null;
		}

		// One request at a time; each response is closed whatever happens.
		void Serve(){
			HttpListener l = listener;
			while(true){
				HttpListenerContext ctx;
				try{ ctx = l.GetContext(); }
				catch(Exception){ return; }	// listener closed
				try{
					string body = Handle(ctx.Request.RawUrl);
					ctx.Response.StatusCode = body == null ? 404 : 200;
					byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
					ctx.Response.ContentType = "text/plain; charset=utf-8";
					ctx.Response.ContentLength64 = bytes.Length;
					ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				}
				catch(Exception e){ Console.Error.WriteLine("request failed: " + e.Message); }
				finally{ try{ ctx.Response.Close(); }catch(Exception){} }
			}
		}

		// Answers one request target such as "/poke/php/login.php"; null means 404.
		public string Handle(string pathAndQuery){
			string target = pathAndQuery ?? string.Empty;
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q);
			Dictionary<string,string> args = Query(q < 0 ? string.Empty : target.Substring(q + 1));
			lock(sync){
				switch(path){
				case "/poke/php/login.php": return Guid.NewGuid().ToString("N");
				case "/poke/php/update.php": return Update(args);
				case "/poke/php/getrankprize.php":
					Get(Arg(args, "uid", true)).PrizeWeek = WeekOf(Now());
					return "ok";
				case "/poke/php/getranking.php": return Ranking(Arg(args, "rank_type", false) != "0");
				default: return null;
				}
			}
		}

		string Update(Dictionary<string,string> args){
			DateTime now = Now();
			DateTime week = WeekOf(now);
			Player p = Get(Arg(args, "uid", true));
			long hearts;
			if(!long.TryParse(Arg(args, "heart", false), out hearts)) hearts = p.Hearts;
			int login;
			if(int.TryParse(Arg(args, "login", false), out login)) p.Login = login;
			p.Award = Arg(args, "award", true);
			p.Name = Arg(args, "name", true);
			p.Hearts = hearts;
			if(p.Week == DateTime.MinValue) p.FirstSeq = ++seq;
			if(p.Week != week){
				// First update of this week: the total reported now is the week's base.
				p.Week = week;
				p.WeekBase = hearts;
				p.WeekSeq = ++seq;
			}
			int love = p.LastDay == now.Date ? 1 : 0;
			p.LastDay = now.Date;
			int rank = 0;
			if(p.PrizeWeek != week){
				int i = Weekly(week).IndexOf(p);
				rank = i < 0 ? 0 : i + 1;
			}
			return rank + "," + NoticeId + "," + Clean(NoticeText) + "," + love;
		}

		// Weekly score = heart total now minus the total at the player's first update this week
		// (never below 0). Only players seen this week count; best first, ties by earlier first
		// update this week, cut to ten, so players with 0 fill the list only when fewer than ten
		// players gained hearts.
		List<Player> Weekly(DateTime week){
			return players.Values.Where(p => p.Week == week)
				.OrderByDescending(Score).ThenBy(p => p.WeekSeq).Take(10).ToList();
		}

		static long Score(Player p){
			return Math.Max(0, p.Hearts - p.WeekBase);
		}

		// n1,p1,...,n10,p10,a1,...,a10; weekly by Score, total by heart total (ties by first update).
		string Ranking(bool weekly){
			List<Player> top = weekly ? Weekly(WeekOf(Now()))
				: players.Values.Where(p => p.Week != DateTime.MinValue)
					.OrderByDescending(p => p.Hearts).ThenBy(p => p.FirstSeq).Take(10).ToList();
			List<string> fields = new List<string>();
			for(int i = 0; i < 10; i++){
				fields.Add(i < top.Count ? Clean(top[i].Name) : string.Empty);
				fields.Add(i < top.Count ? (weekly ? Score(top[i]) : top[i].Hearts).ToString() : "0");
			}
			for(int i = 0; i < 10; i++){
				fields.Add(i < top.Count ? Clean(top[i].Award) : string.Empty);
			}
			return string.Join(",", fields);
		}

		Player Get(string uid){
			Player p;
			if(!players.TryGetValue(uid, out p)){
				p = new Player();
				players[uid] = p;
			}
			return p;
		}

		// Monday of the (ISO) week holding this moment.
		static DateTime WeekOf(DateTime t){
			return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));
		}

		// Commas would shift the comma separated fields the game reads.
		static string Clean(string s){
			return (s ?? string.Empty).Replace(',', ' ');
		}

		// As the server's PHP reads a query: '+' is a space, percent escapes are decoded.
		static Dictionary<string,string> Query(string query){
			Dictionary<string,string> args = new Dictionary<string,string>();
			foreach(string pair in query.Split('&')){
				if(pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				args[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
			return args;
		}

		// A query value, decoded from Base64 of UTF-8 when base64 is set (kept as is if not Base64).
		static string Arg(Dictionary<string,string> args, string key, bool base64){
			string value;
			if(!args.TryGetValue(key, out value)) return string.Empty;
			if(!base64) return value;
			string padded = value.Trim();
			padded += new string('=', (4 - padded.Length % 4) % 4);
			try{ return Strict.GetString(Convert.FromBase64String(padded)); }
			catch(FormatException){ return value; }
			catch(ArgumentException){ return value; }	// not UTF-8
		}
	}
}
