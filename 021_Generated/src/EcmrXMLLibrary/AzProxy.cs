/*
 * Loads an external component by reflection and forwards hashing, signature verification and PDF
 * generation calls to it. A caller can supply a ready object through the public InitAz. Otherwise
 * the first call to Hash, Verify or Pdf reads the install directory from the registry, indexes its
 * dll and exe files by lowercase name, adds component subfolders to the private probing path, and
 * hooks assembly resolution to that index. It then loads the executable, creates the proxy type
 * and calls its Init. Static fields hold the instance and its type for every later call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.Win32;

namespace eCmrXmlLibrary
{
    /// <summary>
    /// Класс для доступа к формированию подписи,верификации подписи и работы с PDF
    /// </summary>
	public class AzProxy
	{
		/// <summary>
		/// Stays null until one of the two InitAz methods sets it; the null check is what prevents
		/// loading twice.
		/// </summary>
		private static object _azObject;
		private static Type _azType;

        /// <summary>
        /// Инициализация готовым объектом EcmrProxy
        /// </summary>
        /// <param name="ecmrProxy">Объект EcmrProxy</param>
		public static void InitAz(object ecmrProxy)
		{
			// Once this is set, later wrappers skip self-loading, and methods are looked up on the
			// object's runtime type.
			_azObject = ecmrProxy;
			_azType = _azObject.GetType();
		}

        /// <summary>
        /// Если не инициализация через InitAz, то запускаем сами
        /// </summary>
		private static void InitAz()
		{
			if (_azObject == null)
			{
				string fpath = GetInstallDirectory();
				Fill(fpath);
				string[] dirs = "ExternalComponents\\TXTextControl;ExternalComponents\\DevExpress;ExternalComponents\\NCalc;ExternalComponents\\NLog;ExternalComponents\\SpreadsheetGear;ExternalComponents\\MailBee;ExternalComponents\\Autofac;ExternalComponents\\BLToolkit;ExternalComponents\\Actions;ExternalComponents\\DockPanelSuite;ExternalComponents\\Appccelerate;ExternalComponents\\SharpCompress;ExternalComponents\\IonicZip;ExternalComponents\\SQLite;ExternalComponents\\Xls2PdfConverter".Split(new char[]{';'});
                // The crypto and text-control subfolders are chosen by process bitness, so the x64
                // or 32-bit binaries match the running process.
                List<string> items = new List<string>(dirs) {Environment.Is64BitProcess ? "ExternalComponents\\CryptoLib\\x64" : "ExternalComponents\\CryptoLib", Environment.Is64BitProcess ? "ExternalComponents\\TXTextControl\\bin64" : "ExternalComponents\\TXTextControl\\bin"};
				foreach (string dir in items)
				{
					string fp = Path.Combine(fpath, dir);
					// Missing folders are skipped without error.
					if (!Directory.Exists(fp))
						continue;
					AppDomain.CurrentDomain.AppendPrivatePath(fp);
					Fill(fp);
				}

				// The handler is attached before the executable is loaded so that its dependencies
				// can be found through the file index.
				AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

				string fname = Path.Combine(GetInstallDirectory(),"ArtZvit.exe");
				Assembly ass = Assembly.LoadFile(fname);
				_azType = ass.GetType("ArtZvit.Com1C.EcmrProxy");
				if (_azType == null)
					throw new Exception("ArtZvit not actual version");
				_azObject = Activator.CreateInstance(_azType);
				MethodInfo voidInit = _azType.GetMethod("Init");
				voidInit.Invoke(_azObject, null);
			}
		}

		/// <summary>
		/// Maps a lowercase file name without extension to its full path. A later folder overwrites
		/// an earlier entry with the same name, and within one folder an exe overwrites a dll.
		/// </summary>
		private static readonly Dictionary<string,string> _files = new Dictionary<string, string>(); 

		private static void Fill(string fpath)
		{
			if (!Directory.Exists(fpath)) return;
			DirectoryInfo di = new DirectoryInfo(fpath);
			foreach (FileInfo fileInfo in di.GetFiles("*.dll"))
			{
				string key = Path.GetFileNameWithoutExtension(fileInfo.FullName).ToLower();
				_files[key] = fileInfo.FullName;
			}
			foreach (FileInfo fileInfo in di.GetFiles("*.exe"))
			{
				string key = Path.GetFileNameWithoutExtension(fileInfo.FullName).ToLower();
				_files[key] = fileInfo.FullName;
			}
		}

		static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = args.Name.ToLower();
			int x = name.IndexOf(',');
			if (x<0) return null;
			name = name.Substring(0, x);
			if (_files.ContainsKey(name))
				return Assembly.LoadFrom(_files[name]);
			return null;
		}

		/// <summary>
		/// Вызывает метод Hash компонента ArtZvit
		/// </summary>
		/// <param name="data">Исходные данные</param>
		/// <returns>Результат метода Hash</returns>
		public static byte[] Hash(byte[] data)
		{
			InitAz();
			MethodInfo hash = _azType.GetMethod("Hash");
			if (hash == null)
				throw new Exception("ArtZvit not actual version");
			byte[] hashGostOutput = (byte[]) hash.Invoke(_azObject, new object[] {data});
			return hashGostOutput;
		}
        /// <summary>
        /// Проверяет подпись
        /// </summary>
        /// <param name="data">Данные,для которых была выполнена подпись</param>
        /// <param name="signature">Подпись,подлежащая проверке</param>
		public static void Verify(byte[] data, byte[] signature)
		{
			InitAz();
			MethodInfo hash = _azType.GetMethod("Verify");
			if (hash == null)
				throw new Exception("ArtZvit not actual version");
			// Nothing is returned, so a failed check can only surface as an exception from the
			// invoked method, which reflection wraps in TargetInvocationException.
			hash.Invoke(_azObject, new object[] { data, signature });
		}
        /// <summary>
        /// Формирует PDF через компонент ArtZvit
        /// </summary>
        /// <param name="report">Исходные данные отчёта</param>
        /// <returns>Массив байтов - результат метода Pdf</returns>
		public static byte[] Pdf(byte[] report)
		{
			InitAz();
			MethodInfo pdf = _azType.GetMethod("Pdf");
			if (pdf == null)
				throw new Exception("ArtZvit not actual version");
			byte[] output = (byte[])pdf.Invoke(_azObject, new object[] { report });
			return output;
		}

		private static string GetInstallDirectory()
		{
			using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\MELVOLIA\ArtZvit"))
				{
					RegistryKey rk1 = regkey;
					if (rk1 == null)
					{
						// This is the fallback key where 32-bit installs are registered on 64-bit
						// Windows.
						rk1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\MELVOLIA\ArtZvit");
					    if (rk1 == null)
						{
							throw new Exception("ArtZvit not installed");
						}
					}
			        // The value must be a non-empty string, otherwise an exception is thrown.
			        string s = rk1.GetValue("InstallPath") as string;
					if (string.IsNullOrEmpty(s))
					{
						throw new Exception("ArtZvit installPath not found");
					}
					return s;
				}
		}
	}
}
