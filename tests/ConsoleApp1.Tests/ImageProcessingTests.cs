/*
 * Checks the grey-level image operations of mImageProcessing on small synthetic images built from
 * level matrices. The matrices are [row, column], so a matrix with 12 rows and 15 columns becomes
 * a 15×12 bitmap. Each test reads the red channel of the result, since the grey images carry the
 * level there.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

namespace ConsoleApp1.Tests
{
    public class ImageProcessingTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so no state carries over between tests.
        /// </summary>
        readonly mImageProcessing ip = new mImageProcessing();

        [Fact]
        public void MedianFilterRemovesALoneBrightPixelAndKeepsTheSize()
        {
            int[,] levels = new int[12, 15];
            for (int y = 0; y < 12; y++)
            {
                for (int x = 0; x < 15; x++)
                {
                    levels[y, x] = 100;
                }
            }
            // Any window holding the 250 has it as its one outlier among many 100s, so the median
            // is 100.
            levels[6, 7] = 250;

            Bitmap filtered = ip.MedianFilterMeanPatch(ip.ConvertGrayScaleMatrixToGrayImage(levels), 1);

            Assert.Equal(new Size(15, 12), filtered.Size);
            // The border windows take in the mean padding, so only the inner pixels are checked.
            for (int y = 1; y < 11; y++)
            {
                for (int x = 1; x < 14; x++)
                {
                    Assert.Equal(100, filtered.GetPixel(x, y).R);
                }
            }
        }

        [Fact]
        public void BinarizationPutsAValueEqualToTheThresholdInTheDarkClass()
        {
            // The one-row matrix becomes a 3×1 image; with threshold 100, the 100 joins the 99 in
            // the dark class.
            Bitmap binary = ip.ImageBinarization(ip.ConvertGrayScaleMatrixToGrayImage(new int[,] { { 99, 100, 101 } }), 100);

            Assert.Equal(0, binary.GetPixel(0, 0).R);
            Assert.Equal(0, binary.GetPixel(1, 0).R);
            Assert.Equal(255, binary.GetPixel(2, 0).R);
        }

        // Columns of a 100x20 image take the levels in the given percentages; only the pixels of
        // whiteLevel come out white.
        [Theory]
        [InlineData(new[] { 50, 200 }, new[] { 80, 20 }, 200)]
        [InlineData(new[] { 50, 200 }, new[] { 20, 80 }, 50)] // the bright side is larger, so the image is reversed
        [InlineData(new[] { 10, 100, 200 }, new[] { 30, 30, 40 }, 200)]
        [InlineData(new[] { 0, 100, 150 }, new[] { 10, 10, 80 }, 0)] // level 0 belongs to the dark class
        public void OtsuSplitsTheLevelsAndMakesTheMinorityWhite(int[] levelSet, int[] percent, int whiteLevel)
        {
            // The percentages add up to 100, so each one is a count of columns and x ends at
            // exactly 100.
            int[,] levels = new int[20, 100];
            int x = 0;
            for (int k = 0; k < levelSet.Length; k++)
            {
                for (int c = 0; c < percent[k]; c++, x++)
                {
                    for (int y = 0; y < 20; y++)
                    {
                        levels[y, x] = levelSet[k];
                    }
                }
            }

            Bitmap binary = ip.OtsuImageBinarization(ip.ConvertGrayScaleMatrixToGrayImage(levels));

            for (x = 0; x < 100; x++)
            {
                // Every row is the same, so row 10 stands for all of them; for the first case,
                // columns 0–79 must be 0 and 80–99 must be 255.
                Assert.Equal(levels[0, x] == whiteLevel ? 255 : 0, binary.GetPixel(x, 10).R);
            }
        }

        [Fact]
        public void AppendPutsImagesSideBySideAndOneUnderTheOther()
        {
            // A 32bpp ARGB format keeps the alpha of 128 set below, so the full colour comparison
            // also checks alpha.
            Bitmap first = new Bitmap(3, 2, PixelFormat.Format32bppArgb);
            first.SetPixel(2, 1, Color.FromArgb(255, 10, 20, 30));
            Bitmap second = new Bitmap(3, 2, PixelFormat.Format32bppArgb);
            second.SetPixel(0, 0, Color.FromArgb(128, 40, 50, 60));

            Bitmap side = ip.Append2Image_X_Axis(first, second);
            Assert.Equal(new Size(6, 2), side.Size);
            Assert.Equal(Color.FromArgb(255, 10, 20, 30), side.GetPixel(2, 1));
            // The second image starts at x = 3, the first image's width.
            Assert.Equal(Color.FromArgb(128, 40, 50, 60), side.GetPixel(3, 0));

            Bitmap under = ip.Append2Image_Y_Axis(first, second);
            Assert.Equal(new Size(3, 4), under.Size);
            Assert.Equal(Color.FromArgb(255, 10, 20, 30), under.GetPixel(2, 1));
            // Here the second image starts at y = 2, the first image's height.
            Assert.Equal(Color.FromArgb(128, 40, 50, 60), under.GetPixel(0, 2));
        }
    }
}
