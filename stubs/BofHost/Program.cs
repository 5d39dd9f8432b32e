/*
 * Stands in for the scanner application that loads the plug-in, which can't be had here. It does
 * the scanner's part and no more:
 *   configure PROFILE KEY...  registers the scan's index keys, opens the plug-in's dialog and on OK
 *                             writes the plug-in's settings to PROFILE.
 *   scan PROFILE BATCHDIR...  loads the plug-in once and runs each BATCHDIR as a batch: each of
 *                             its folders is a document, its PDFs are the scanned output and its
 *                             index.txt holds KEY=VALUE index values. A file named ABORT in a
 *                             document's folder stands for the operator aborting the batch there.
 * The plug-in builds paths with backslashes, so it runs under Mono with MONO_IOMAP=all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Rallanex.Net.Plugin;

namespace BofHost
{
    /// <summary>
    /// The block that the adapter pointer hands to BOF_ADAPTER.dpl: the output folder, and the
    /// function that takes SetError's reports, which are printed and kept in Errors.
    /// </summary>
    public class Adapter : IDisposable
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate void ErrorReport(uint code, [MarshalAs(UnmanagedType.LPWStr)] string message);

        public List<KeyValuePair<uint, string>> Errors = new List<KeyValuePair<uint, string>>();
        public IntPtr Pointer;
        private ErrorReport report;
        private IntPtr folder;

        public Adapter(string outputFolder, TextWriter log)
        {
            report = (code, message) =>
            {
                Errors.Add(new KeyValuePair<uint, string>(code, message));
                log.WriteLine("SetError {0}: {1}", code, message);
            };
            folder = Marshal.StringToHGlobalUni(outputFolder);
            Pointer = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(Pointer, folder);
            Marshal.WriteIntPtr(Pointer, IntPtr.Size, Marshal.GetFunctionPointerForDelegate(report));
        }

        public void Dispose()
        {
            Marshal.FreeHGlobal(Pointer);
            Marshal.FreeHGlobal(folder);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length >= 2 && args[0] == "configure")
            {
                return Configure(args[1], args.Skip(2)) ? 0 : 1;
            }
            if (args.Length >= 3 && args[0] == "scan")
            {
                string output = Path.Combine(Path.GetTempPath(), "BofHostOutput");
                Directory.CreateDirectory(output);
                using (Adapter adapter = new Adapter(output, Console.Out))
                {
                    PluginImplement plugin = new PluginImplement();
                    byte[] profile = File.ReadAllBytes(args[1]);
                    bool ok = true;
                    foreach (string batch in args.Skip(2))
                    {
                        ok &= Scan(plugin, profile, batch, adapter, Console.Out).All(r => r);
                    }
                    return ok ? 0 : 1;
                }
            }
            Console.WriteLine("usage: BofHost configure PROFILE KEY... | BofHost scan PROFILE BATCHDIR...");
            return 2;
        }

        /// <summary>
        /// Registers the keys, shows the dialog, and on OK saves the settings to the profile.
        /// </summary>
        public static bool Configure(string profile, IEnumerable<string> keys)
        {
            PluginImplement plugin = new PluginImplement();
            if (File.Exists(profile))
            {
                plugin.DeserializeObject(File.ReadAllBytes(profile));
            }
            foreach (string key in keys)
            {
                plugin.AddIndexKey(BOFAPI_LEVEL.LEVEL_DOCUMENT, key);
            }
            if (!plugin.ShowModalUI())
            {
                Console.WriteLine("Cancelled");
                return false;
            }
            File.WriteAllBytes(profile, plugin.SerializeConfiguration());
            Console.WriteLine("Saved {0}", profile);
            return true;
        }

        /// <summary>
        /// Runs one batch in the order a scanner calls the plug-in and returns each result.
        /// </summary>
        public static List<bool> Scan(IPlugin plugin, byte[] profile, string batchDir, Adapter adapter, TextWriter log)
        {
            List<bool> results = new List<bool>();
            Action<string, bool> note = (step, result) => { results.Add(result); log.WriteLine("{0}: {1}", step, result); };
            plugin.pAdatper = adapter.Pointer;
            plugin.DeserializeObject(profile);

            string name = "", description = "", copyright = "";
            plugin.GetPluginInfo("eng", ref name, ref description, ref copyright);
            log.WriteLine("Plug-in: {0}, {1}, {2}", name, description, copyright);
            uint all = 0, bw = 0, cg = 0, modeAll = 0, modeBW = 0, modeCG = 0;
            plugin.GetSupportedFileTypes(ref all, ref bw, ref cg, ref modeAll, ref modeBW, ref modeCG);
            log.WriteLine("Supported file types {0}, group modes {1}", all, modeAll);
            const uint PDF = 0x01 << 1;
            plugin.SetOutputFileType(PDF, PDF, PDF, BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_DOCUMENT, BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_DOCUMENT, BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_DOCUMENT);

            string[] documents = Directory.GetDirectories(batchDir).OrderBy(d => d).ToArray();
            List<Dictionary<string, string>> values = documents.Select(ReadIndexValues).ToList();
            note("BeginProcess(batch)", plugin.BeginProcess(BOFAPI_LEVEL.LEVEL_BATCH, "1", Path.GetFileName(batchDir)));
            plugin.ClearIndexKey(BOFAPI_LEVEL.LEVEL_DOCUMENT);
            foreach (string key in values.SelectMany(v => v.Keys).Distinct())
            {
                plugin.AddIndexKey(BOFAPI_LEVEL.LEVEL_DOCUMENT, key);
            }

            for (int i = 0; i < documents.Length; i++)
            {
                plugin.BeginProcess(BOFAPI_LEVEL.LEVEL_DOCUMENT, (i + 1).ToString(), Path.GetFileName(documents[i]));
                plugin.ClearIndexValue(BOFAPI_LEVEL.LEVEL_DOCUMENT);
                foreach (KeyValuePair<string, string> value in values[i])
                {
                    plugin.SetIndexValue(BOFAPI_LEVEL.LEVEL_DOCUMENT, value.Key, value.Value);
                }
                foreach (string pdf in Directory.GetFiles(documents[i], "*.pdf").OrderBy(f => f))
                {
                    string path = "";
                    plugin.GetFilePathName(BOFAPI_CHANNEL.BOFAPI_CHANNEL_ALL, ref path);
                    path = path.Replace("<DEFAULT_EXT>", ".pdf");
                    File.Copy(pdf, path, true);
                    plugin.SetFilePathName(BOFAPI_CHANNEL.BOFAPI_CHANNEL_ALL, path);
                    IMAGE_INFO info = new IMAGE_INFO();
                    plugin.AddImageFile(path, ref info);
                }
                if (File.Exists(Path.Combine(documents[i], "ABORT")))
                {
                    log.WriteLine("AbortProcess");
                    plugin.AbortProcess();
                }
                note("EndProcess(document " + Path.GetFileName(documents[i]) + ")", plugin.EndProcess(BOFAPI_LEVEL.LEVEL_DOCUMENT));
            }
            note("EndProcess(batch)", plugin.EndProcess(BOFAPI_LEVEL.LEVEL_BATCH));
            return results;
        }

        /// <summary>
        /// A document folder's index.txt, one KEY=VALUE a line.
        /// </summary>
        private static Dictionary<string, string> ReadIndexValues(string document)
        {
            string file = Path.Combine(document, "index.txt");
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(file).Where(l => l.Contains("=")).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        }
    }
}
