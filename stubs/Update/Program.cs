// Stand-in for the product's updater (update.exe), which isn't here: it downloads the file at the
// URI it is given into its own folder and says where it saved it.
using System;
using System.IO;
using System.Net.Http;

namespace Update
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: update URI");
                return 1;
            }
            Uri uri = new Uri(args[0]);
            string file = Path.Combine(AppContext.BaseDirectory, Path.GetFileName(uri.LocalPath));
            using (HttpClient client = new HttpClient())
            {
                File.WriteAllBytes(file, client.GetByteArrayAsync(uri).Result);
            }
            Console.WriteLine("Saved " + file);
            return 0;
        }
    }
}
