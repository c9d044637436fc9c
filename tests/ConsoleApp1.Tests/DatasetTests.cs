/*
 * Builds a fake dataset of five class folders under a relative "G:" tree and runs Main once for
 * each feature job. It then checks the two CSV files the jobs write. The run goes through
 * ProgramRunner, with the current directory moved into the temporary tree for the duration.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using Xunit;

namespace ConsoleApp1.Tests
{
    public class DatasetTests
    {
        // The jobs read G:/NewC#Learning/resources/Objects/C{i}/image{j}.bmp; under Mono "G:" is an
        // ordinary folder below the working directory.
        [Fact]
        public void BothJobsWriteOneRowPerPhotoWithTheClassLast()
        {
            string oldDirectory = Directory.GetCurrentDirectory();
            string work = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The path is relative to work, so setting the current directory to work below makes
            // the jobs' "G:/..." path land here.
            string resources = Path.Combine(work, "G:", "NewC#Learning", "resources");
            for (int i = 0; i < 5; i++)
            {
                string folder = Path.Combine(resources, "Objects", "C" + i);
                Directory.CreateDirectory(folder);
                Bitmap image = new Bitmap(8, 8);
                for (int y = 0; y < 8; y++)
                {
                    for (int x = 0; x < 8; x++)
                    {
                        // Red is flat across the whole image and depends only on the class, so red
                        // is 20, 60, 100, 140 and 180 for C0 to C4; green and blue vary with
                        // position.
                        image.SetPixel(x, y, Color.FromArgb(255, 40 * i + 20, (x * 30) % 256, y * 20));
                    }
                }
                image.Save(Path.Combine(folder, "image0.bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
                // 625 copies per class give 5 × 625 = 3125 photos in all.
                for (int j = 1; j < 625; j++)
                {
                    File.Copy(Path.Combine(folder, "image0.bmp"), Path.Combine(folder, "image" + j + ".bmp"));
                }
            }

            try
            {
                Directory.SetCurrentDirectory(work);
                // Each run gets one empty line as standard input.
                ProgramRunner.RunMain(new[] { "ARCSLBP" }, "\n");
                ProgramRunner.RunMain(new[] { "LTP" }, "\n");
            }
            finally
            {
                // Restored in finally so a throwing job does not leave later tests in the
                // temporary folder.
                Directory.SetCurrentDirectory(oldDirectory);
            }

            string[] names = { "ExtractedData_Color_ARCSLBP.csv", "ExtractedData_Color_LTP.csv" };
            int[] columns = { 275, 135 };
            for (int c = 0; c < 2; c++)
            {
                string[] lines = File.ReadAllLines(Path.Combine(resources, names[c]));
                Assert.Equal(3125, lines.Length);
                for (int r = 0; r < lines.Length; r++)
                {
                    string[] row = lines[r].Split(',');
                    // Rows come class by class in blocks of 625: row 1300 gives 1300 / 625 = 2, so
                    // label 2 and red 100.
                    int label = r / 625;
                    Assert.Equal(columns[c], row.Length);
                    Assert.Equal(label, double.Parse(row[columns[c] - 1], CultureInfo.InvariantCulture));
                    // With red flat, the first column must equal the class's red level to six
                    // decimals.
                    Assert.Equal(40 * label + 20, double.Parse(row[0], CultureInfo.InvariantCulture), 6);
                }
            }
            Directory.Delete(work, true);
        }
    }
}
