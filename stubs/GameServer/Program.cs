// A stand-in for the game's server: command line entry point.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServerStub
{
	public static class Program
	{
		// GameServer [port] [--notice-id N] [--notice TEXT]; env GAME_SERVER_NOTICE_ID / GAME_SERVER_NOTICE.
		public static int Main(string[] args){
			int port = 8090;
			int noticeId = 1;
			string notice = "Welcome back";
			string env = Environment.GetEnvironmentVariable("GAME_SERVER_NOTICE_ID");
			if(!string.IsNullOrEmpty(env) && !int.TryParse(env, out noticeId)) return Usage("bad GAME_SERVER_NOTICE_ID");
			notice = Environment.GetEnvironmentVariable("GAME_SERVER_NOTICE") ?? notice;
			for(int i = 0; i < args.Length; i++){
				if(args[i] == "--notice-id" && i + 1 < args.Length){
					if(!int.TryParse(args[++i], out noticeId)) return Usage("bad --notice-id");
				}else if(args[i] == "--notice" && i + 1 < args.Length){
					notice = args[++i];
				}else if(i == 0 && int.TryParse(args[i], out port) && port > 0 && port < 65536){
				}else{
					return Usage("unknown argument: " + args[i]);
				}
			}
			if(notice.Contains(',')) return Usage("the notice text must not contain commas");

			GameServer server = new GameServer();
			server.NoticeId = noticeId;
			server.NoticeText = notice;
			server.Listen(port);
			Console.WriteLine("game server stand-in listening on " + server.Url);

			// Run until Ctrl+C or SIGTERM.
			ManualResetEventSlim done = new ManualResetEventSlim();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			using(PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); })){
				done.Wait();
			}
			server.Stop();
			return 0;
		}

		static int Usage(string error){
			Console.Error.WriteLine(error);
			Console.Error.WriteLine("usage: GameServer [port] [--notice-id N] [--notice TEXT]");
			return 2;
		}
	}
}
