/*
 * Checks mTexture's colour statistics row and its pattern codes on tiny hand-made inputs. The
 * colour test uses a two-pixel image whose channel values make the expected statistics easy to
 * work out.
 */
using System.Drawing;
using Xunit;

namespace ConsoleApp1.Tests
{
    public class TextureTests
    {
        readonly mTexture texture = new mTexture();

        [Fact]
        public void ColourStatisticsComeInTheirColumns()
        {
            // Red is half 0 and half 255, green is flat at 100, blue is flat at 0.
            Bitmap image = new Bitmap(2, 1);
            image.SetPixel(0, 0, Color.FromArgb(255, 0, 100, 0));
            image.SetPixel(1, 0, Color.FromArgb(255, 255, 100, 0));

            // The result is a matrix with a single row of features.
            double[,] row = texture.ExtractColorTexture(image);

            Assert.Equal(18, row.GetLength(1));
            // The red mean is (0 + 255) / 2 = 127.5, and red's fourth-column value matches the
            // population standard deviation of {0, 255}, which is also 127.5.
            double[] expected = { 127.5, 100, 0, 127.5, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, 0, 255, 0, 0 };
            for (int k = 0; k < 18; k++)
            {
                Assert.Equal(expected[k], row[0, k], 3);
            }
        }

        [Fact]
        public void PatternCodesOfTheTrialPatch()
        {
            int[,] patch = texture.CreateTrial3x3Patch();

            // The global mean of the patch alone is 76, below the centre 77.
            Assert.Equal(70, texture.Attractive_CS_LBP_1Block(patch, patch));
            // The same patch serves both as the block and as the global context, for the
            // attractive code as well as this one.
            Assert.Equal(73, texture.Repulsive_CS_LBP_1Block(patch, patch));
            Assert.Equal(12, texture.CS_LocalBinaryPattern_1Block(patch));
            Assert.Equal(-1, texture.LocalBinaryPattern_1Block(patch));
        }
    }
}
