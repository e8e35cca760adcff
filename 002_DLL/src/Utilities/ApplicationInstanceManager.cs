using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// Keeps one instance of an application per user. The first instance listens on a loopback port
	/// taken from the application's and the user's names; a later start connects to it, hands it its
	/// command line and is told to end. A later start shows it runs as the same user by the token the
	/// first instance keeps in the user's own folder (LocalApplicationData).
	/// </summary>
	public static class ApplicationInstanceManager
	{
		#region Members

		private const string COMPONENT = GH.OOPS_COMP_RF;
		private const string CLASSNAME = "ApplicationInstanceManager";
		private const string TAG = "SingleInstance";

		// The ports a first instance listens on: below the ephemeral ranges of Windows and Linux
		private const int FIRST_PORT = 20000;
		private const int PORT_COUNT = 10000;
		// How long a later start waits for the first instance to take its command line (ms)
		private const int HANDOVER_TIMEOUT = 5000;
		private const string PROTOCOL = "Elsalix.ApplicationInstance.1";
		private const int TOKEN_LENGTH = 32;

		#endregion

		#region Public Methods

		/// <summary>
		/// Makes this process the first instance of the application named, or hands this process's
		/// command line to the first instance
		/// </summary>
		/// <param name="name">The application's name</param>
		/// <param name="callback">Called, on a worker thread, with each later start's command line</param>
		/// <returns>true for the first instance; false when the first instance took the command line and this one should end</returns>
		public static bool CreateSingleInstance(string name, EventHandler<InstanceCallbackEventArgs> callback)
		{
			return CreateSingleInstance(name, Environment.GetCommandLineArgs(), callback);
		}

		/// <summary>
		/// As CreateSingleInstance(name, callback), handing over the command line given
		/// </summary>
		public static bool CreateSingleInstance(string name, string[] commandLineArgs, EventHandler<InstanceCallbackEventArgs> callback)
		{
			string instanceName = GetInstanceName(name);
			int port = GetPort(instanceName);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);

			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					// No other socket may share the port (Linux refuses a second listener by itself)
					listener.ExclusiveAddressUse = true;
				}
				listener.Start();
			}
			catch (SocketException)
			{
				// The port is taken: by the first instance, which takes the command line
				if (handOver(instanceName, port, commandLineArgs))
				{
					Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "CreateSingleInstance", TAG, "handed the command line to the first instance of " + instanceName);
					return false;
				}

				// or by something else: run on alone
				Logger.log(ElsalixException.Severity.Minor, COMPONENT, CLASSNAME, "CreateSingleInstance", TAG, "port " + port + " is taken by another program; " + instanceName + " runs without taking later starts");
				return true;
			}

			byte[] token = new byte[TOKEN_LENGTH];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(token);
			}
			File.WriteAllBytes(getTokenPath(instanceName), token);

			Thread thread = new Thread(() => listen(listener, instanceName, token, callback));
			thread.IsBackground = true;
			thread.Name = CLASSNAME + " " + instanceName;
			thread.Start();
			return true;
		}

		/// <summary>
		/// The name the application's instances of this user share
		/// </summary>
		public static string GetInstanceName(string name)
		{
			return name + "." + Environment.UserDomainName + "." + Environment.UserName;
		}

		/// <summary>
		/// The loopback port of an instance name: the same in every process and runtime (FNV-1a of its UTF-8 bytes)
		/// </summary>
		public static int GetPort(string instanceName)
		{
			uint hash = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(instanceName))
			{
				hash = unchecked((hash ^ b) * 16777619);
			}
			return FIRST_PORT + (int)(hash % PORT_COUNT);
		}

		#endregion

		#region Private Methods

		// The first instance: takes each later start's command line, acknowledges it and passes it on
		private static void listen(TcpListener listener, string instanceName, byte[] token, EventHandler<InstanceCallbackEventArgs> callback)
		{
			while (true)
			{
				string[] commandLineArgs = null;
				try
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						stream.ReadTimeout = HANDOVER_TIMEOUT;
						stream.WriteTimeout = HANDOVER_TIMEOUT;
						BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
						BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);

						if (!isToken(reader.ReadBytes(TOKEN_LENGTH), token) || reader.ReadString() != PROTOCOL || reader.ReadString() != instanceName)
						{
							continue;
						}
						int count = reader.ReadInt32();
						commandLineArgs = new string[count];
						for (int i = 0; i < count; i++)
						{
							commandLineArgs[i] = reader.ReadString();
						}

						writer.Write(PROTOCOL);
						writer.Flush();
					}
				}
				catch (Exception ex)
				{
					Logger.log(ElsalixException.Severity.Minor, COMPONENT, CLASSNAME, "listen", TAG, "a later start of " + instanceName + " failed to hand over: " + ex.Message);
					continue;
				}

				if (callback != null)
				{
					try
					{
						callback(null, new InstanceCallbackEventArgs(commandLineArgs));
					}
					catch (Exception ex)
					{
						Logger.log(ElsalixException.Severity.Major, COMPONENT, CLASSNAME, "listen", TAG, "the instance callback threw: " + ex.Message);
					}
				}
			}
		}

		// A later start: hands the command line to the first instance; true when it acknowledged it
		private static bool handOver(string instanceName, int port, string[] commandLineArgs)
		{
			try
			{
				using (TcpClient client = new TcpClient(AddressFamily.InterNetwork))
				{
					IAsyncResult connecting = client.BeginConnect(IPAddress.Loopback, port, null, null);
					if (!connecting.AsyncWaitHandle.WaitOne(HANDOVER_TIMEOUT))
					{
						return false;
					}
					client.EndConnect(connecting);

					NetworkStream stream = client.GetStream();
					stream.ReadTimeout = HANDOVER_TIMEOUT;
					stream.WriteTimeout = HANDOVER_TIMEOUT;
					BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
					BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);

					writer.Write(File.ReadAllBytes(getTokenPath(instanceName)));
					writer.Write(PROTOCOL);
					writer.Write(instanceName);
					writer.Write(commandLineArgs.Length);
					foreach (string arg in commandLineArgs)
					{
						writer.Write(arg ?? string.Empty);
					}
					writer.Flush();

					return reader.ReadString() == PROTOCOL;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		// Where the first instance keeps its token: a folder only this user can read
		private static string getTokenPath(string instanceName)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), instanceName + ".token");
		}

		// Whether the bytes read are the token, comparing every byte whatever the first difference
		private static bool isToken(byte[] received, byte[] token)
		{
			int difference = received.Length ^ token.Length;
			for (int i = 0; i < received.Length && i < token.Length; i++)
			{
				difference |= received[i] ^ token[i];
			}
			return difference == 0;
		}

		#endregion
	}
}
