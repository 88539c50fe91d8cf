using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    // Base of every test class (xunit makes one per test and disposes it after): a fresh engine with the player's scene
    // table, a temp GAME_DATA folder, a temp folder of server reply files, and stdout captured for asserting printed lines.
    // The server stand-in is one for the whole test run (the HttpClient under WWW keeps the proxy it first saw); each
    // test points it at its own replies folder.
    public abstract class Harness : IDisposable
    {
        static readonly string[] Settings = { "GAME_DATA", "FB_USER", "CAMERA_IMAGE", "DEVICE_LOCATION", "NO_NETWORK" };
        static GameServer server;

        protected readonly string DataFolder;
        protected readonly string RepliesFolder;
        readonly string root;
        readonly StringWriter output = new StringWriter();
        readonly TextWriter consoleOut;
        readonly Dictionary<string, string> savedSettings = new Dictionary<string, string>();

        protected Harness()
        {
            root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            DataFolder = Path.Combine(root, "data");
            RepliesFolder = Path.Combine(root, "replies");
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(RepliesFolder);
            foreach (string name in Settings)
            {
                savedSettings[name] = Environment.GetEnvironmentVariable(name);
                Environment.SetEnvironmentVariable(name, null);
            }
            Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
            if (server == null)
            {
                server = new GameServer(RepliesFolder);
                server.Start();
                HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
            }
            server.RepliesFolder = RepliesFolder;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            consoleOut = Console.Out;
            Console.SetOut(output);
            Engine.Reset();
            Engine.Scenes = Scenes.Table;
        }

        public void Dispose()
        {
            // The Facebook stand-in's session is static: a test's login must not reach the next test's lobby.
            Facebook.Unity.FB.LogOut();
            Engine.Reset();
            Console.SetOut(consoleOut);
            foreach (KeyValuePair<string, string> setting in savedSettings)
            {
                Environment.SetEnvironmentVariable(setting.Key, setting.Value);
            }
            try
            {
                Directory.Delete(root, true);
            }
            catch (IOException)
            {
            }
        }

        // A stand-in input (FB_USER, CAMERA_IMAGE, DEVICE_LOCATION, NO_NETWORK) for this test only.
        protected void Set(string setting, string value)
        {
            Environment.SetEnvironmentVariable(setting, value);
        }

        // The server's answer to a path such as "login" or "users/me".
        protected void Reply(string path, string json)
        {
            Reply(path, System.Text.Encoding.UTF8.GetBytes(json));
        }

        protected void Reply(string path, byte[] bytes)
        {
            string file = Path.Combine(RepliesFolder, path.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, bytes);
        }

        // Everything printed so far, one entry a line.
        protected List<string> Lines
        {
            get
            {
                return output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
            }
        }

        protected bool Printed(string text)
        {
            return Lines.Any(l => l.Contains(text));
        }

        // The request lines the server stand-in printed ("request: POST /login email=... password=...").
        protected List<string> Requests
        {
            get { return Lines.Where(l => l.StartsWith("request: ")).ToList(); }
        }

        // The exceptions the engine reported ("exception: ..."), as Unity logs them and goes on.
        protected List<string> Exceptions
        {
            get { return Lines.Where(l => l.StartsWith("exception: ")).ToList(); }
        }

        // The last request to a path such as "/login", or null.
        protected string RequestTo(string path)
        {
            return Requests.LastOrDefault(l => l.Split(' ')[2] == path);
        }

        protected void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
        }

        protected void LoadScene(int index)
        {
            SceneManager.LoadScene(index);
        }

        protected string ActiveScene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        protected void Run(float seconds)
        {
            Engine.Run(seconds);
        }

        // Runs frames until done() holds or seconds of game time have passed; tells whether it held.
        protected bool RunUntil(Func<bool> done, float seconds = 30f)
        {
            int frames = (int)(seconds * 30f);
            for (int i = 0; i < frames && !done(); i++)
            {
                Engine.Frame();
            }
            return done();
        }

        protected T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }
}
