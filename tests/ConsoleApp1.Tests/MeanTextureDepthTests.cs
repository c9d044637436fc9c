/*
 * Drives the full mean-texture-depth run through Main on a generated sand-patch image. It feeds
 * the image path and a scale on standard input, then reads the centre, radius, Test_hi and class
 * back out of the printed text with regular expressions.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace ConsoleApp1.Tests
{
    public class MeanTextureDepthTests
    {
        /// <summary>
        /// Takes group 1 of the first match. It passes the whole output as the failure message, and
        /// parses in the current culture, the same culture used to write the scale.
        /// </summary>
        static double Number(string output, string pattern)
        {
            Match match = Regex.Match(output, pattern);
            Assert.True(match.Success, output);
            return double.Parse(match.Groups[1].Value, CultureInfo.CurrentCulture);
        }

        // A sand-patch photo: a dark, mildly noisy background near 70 and a bright disk.
        [Theory]
        [InlineData(80, 60, 45, 28, 15, 1.5, "Very Rough")]
        [InlineData(60, 60, 30, 31, 25, 1.5, "Very Rough")] // the disk covers more than half
        [InlineData(80, 60, 40, 30, 15, 19.2, "Very Smooth")]
        [InlineData(80, 60, 40, 30, 15, 11.1, "Smooth")]
        [InlineData(80, 60, 40, 30, 15, 7.86, "Moderately Smooth")]
        [InlineData(80, 60, 40, 30, 15, 6.09, "Rough")]
        [InlineData(80, 60, 40, 30, 15, 4.97, "Very Rough")]
        public void FindsThePatchAndClassifiesTheSurface(int width, int height, int cx, int cy, int r, double scale, string expectedClass)
        {
            // A fixed seed keeps the noise, and so the detected disk, the same on every run.
            Random noise = new Random(7);
            int[,] levels = new int[height, width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    bool inDisk = (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r;
                    // Next(-6, 7) yields −6 to 6, so the background stays in 64–76 and the disk in
                    // 194–206.
                    levels[y, x] = (inDisk ? 200 : 70) + noise.Next(-6, 7);
                }
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            new mImageProcessing().ConvertGrayScaleMatrixToGrayImage(levels).Save(path, System.Drawing.Imaging.ImageFormat.Bmp);

            // Input lines: the image path, the scale, then an empty line.
            string output = ProgramRunner.RunMain(new string[0], path + "\n" + scale.ToString(CultureInfo.CurrentCulture) + "\n\n");
            File.Delete(path);

            Assert.InRange(Number(output, @"x_c = (\S+?)\. y_c"), cx - 1, cx + 1);
            Assert.InRange(Number(output, @"y_c = (\S+?)\.\r?\n"), cy - 1, cy + 1);
            double radius = Number(output, @"Radius of the test = (\S+) \(mm\)");
            // The radius is printed in mm, the pixel radius times the scale. For r = 15 and scale
            // 1.5, it must lie between 21 and 23.25.
            Assert.InRange(radius, scale * (r - 1), scale * (r + 0.5));
            double hi = Number(output, @"Test_hi = (\S+?)\.\r?\n");
            // For a radius of 22.5 the diameter is 45, so hi = 100000 / (π × 2025) ≈ 15.72.
            Assert.Equal(1e5 / (Math.PI * (2 * radius) * (2 * radius)), hi, 6);
            Assert.Contains("Road surface class is " + expectedClass + ".", output);
        }
    }
}
