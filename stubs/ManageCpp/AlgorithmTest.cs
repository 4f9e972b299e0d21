// Stand-in for the native algorithm test thread of the vision core behind TAlgorithmTestThread:
// it runs the stripe detection over the .jpg pictures of a folder (up to endIdx of its lab.json),
// copies the pictures without a seam into failed\, and adds the chosen kinds of noise to pictures,
// writing them into noise\; both count the pictures done so far.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ManageCpp.Native
{
    internal class AlgorithmTestRunner
    {
        public static readonly AlgorithmTestRunner Instance = new AlgorithmTestRunner();

        volatile int processing;
        volatile int addingNoise;
        volatile bool paused;
        readonly bool[] noiseFlags = new bool[6];

        public int ProcessingImgNumber => processing;
        public int AddingNoiseImgNumber => addingNoise;
        public bool IsPaused { get => paused; set => paused = value; }

        public void setAddNoiseFlag(int type, bool isAdd)
        {
            lock (noiseFlags)
                if (type >= 0 && type < noiseFlags.Length)
                    noiseFlags[type] = isAdd;
        }

        static List<string> pictures(string dir)
        {
            if (!Directory.Exists(dir))
                return new List<string>();
            var files = Directory.GetFiles(dir, "*.jpg").OrderBy(f => f, StringComparer.Ordinal).ToList();
            string lab = Path.Combine(dir, "lab.json");
            if (File.Exists(lab))
            {
                Match m = Regex.Match(File.ReadAllText(lab), "\"endIdx\"\\s*:\\s*\"?(\\d+)");
                if (m.Success)
                    files = files.Take(int.Parse(m.Groups[1].Value) + 1).ToList();
            }
            return files;
        }

        public void begin(string dir)
        {
            processing = 0;
            var files = pictures(dir);
            Task.Run(() =>
            {
                string failedDir = Path.Combine(dir, "failed");
                foreach (string file in files)
                {
                    while (paused)
                        Thread.Sleep(50);
                    using (var img = new Bitmap(file))
                        if (CamDeviceManager.stripePoints(img, Rectangle.Empty).Count == 0)
                        {
                            Directory.CreateDirectory(failedDir);
                            File.Copy(file, Path.Combine(failedDir, Path.GetFileName(file)), true);
                        }
                    processing++;
                }
            });
        }

        public void addNoise(string dir)
        {
            addingNoise = 0;
            bool[] flags;
            lock (noiseFlags)
                flags = (bool[])noiseFlags.Clone();
            var files = pictures(dir);
            Task.Run(() =>
            {
                string noiseDir = Path.Combine(dir, "noise");
                Directory.CreateDirectory(noiseDir);
                var random = new Random(1);
                foreach (string file in files)
                {
                    using (var img = new Bitmap(file))
                    {
                        addNoise(img, flags, random);
                        img.Save(Path.Combine(noiseDir, Path.GetFileName(file)), System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    addingNoise++;
                }
            });
        }

        /// <summary>0 salt and pepper, 1 Gaussian, 2 arc glare, 3 splash dots, 4 reflection band, 5 speckle.</summary>
        static void addNoise(Bitmap img, bool[] flags, Random random)
        {
            int w = img.Width, h = img.Height;
            using (var g = Graphics.FromImage(img))
            {
                if (flags[2])
                    using (var brush = new SolidBrush(Color.FromArgb(120, 255, 255, 255)))
                        g.FillEllipse(brush, w / 3, h / 3, w / 3, h / 3);
                if (flags[3])
                    for (int i = 0; i < 40; i++)
                        g.FillEllipse(Brushes.White, random.Next(w), random.Next(h), 4, 4);
                if (flags[4])
                    using (var brush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                        g.FillRectangle(brush, 0, h * 2 / 3, w, h / 20 + 1);
            }
            int count = w * h / 50;
            for (int i = 0; i < count; i++)
            {
                int x = random.Next(w), y = random.Next(h);
                Color c = img.GetPixel(x, y);
                int v = c.G;
                if (flags[0])
                    v = random.Next(2) == 0 ? 0 : 255;
                if (flags[1])
                    v += (int)(random.NextDouble() * 40 - 20);
                if (flags[5])
                    v = (int)(v * (0.5 + random.NextDouble()));
                v = Math.Max(0, Math.Min(255, v));
                img.SetPixel(x, y, Color.FromArgb(v, v, v));
            }
        }
    }
}
