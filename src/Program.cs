using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;

namespace ConsoleApp1
{
    class Program
    {
        public static void Compute_MeanTextureDepth()
        {
            var pm = new mMatrix();
            var pm2 = new mTexture();
            var pm3 = new mImageProcessing();

            // Input Pavement Image
            Console.WriteLine("Enter image location (e.g. D:/SPT_0.bmp):");
            string path_Pave = Console.ReadLine();
            Console.WriteLine("Enter conversion scale factor (e.g. 1.5):");
            double scaleFactor = Convert.ToDouble(Console.ReadLine());

            Bitmap Img_Orig = new Bitmap(path_Pave);
            // Image Conversion to Gray Scale
            Bitmap Img_Gray = pm3.ConvertToGrayScale(Img_Orig);
            // Median filter with 5*5 patch
            Bitmap Img_GrayMed = pm3.MedianFilterMeanPatch(Img_Gray, 5);
            Img_Gray.Dispose();
            // Otsu Binarization
            Bitmap Img_Bin = pm3.OtsuImageBinarization(Img_GrayMed);
            Img_GrayMed.Dispose();
            int Height = Img_Bin.Height;
            int Width = Img_Bin.Width;
            int[,] Img_BinMat = pm3.ConvertGrayImageToMatrix(Img_Bin);
            // Otsu output is taken to be 0 or 255, and the patch is taken to cover the image
            // centre; if the centre pixel is 0 the image is reversed so the patch becomes
            // non-zero.
            if (Img_BinMat[(Height / 2), (Width / 2)] == 0)
            {
                Bitmap Img_BinRev = pm3.ReverseImage(Img_Bin);
                Img_Bin.Dispose();
                Img_Bin = Img_BinRev;
            }
            // get pavement selected binary image pMatrix
            Img_BinMat = pm3.ConvertGrayImageToMatrix(Img_Bin);
            Img_Bin.Dispose();

            // Define Sobel operators        
            double[,] s_x = { { -1, 0, 1 }, { -2, 0, 2 }, { -1, 0, 1 } };
            double[,] s_y = { { -1, -2, -1}, { 0, 0, 0}, { 1, 2, 1 } };

            // Zero Padding
            int[,] Img_BinMatPad = pm3.ZerosPatchMatrix(Img_BinMat, 1);

            // Find Boundary 
            double[,] Img_Bound = pm.CreatZerosMatrix(Height, Width);
            int Len_S = 1;
            List<int[,]> Boundary = new List<int[,]>();
            int Bw = 2;
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    int iPad = i + 1;
                    int jPad = j + 1;
                    // Indices are shifted by one because the matrix was zero-padded by Len_S = 1,
                    // so the 3x3 window at border pixels stays inside the array.
                    int[,] mat1 = pm3.ExtractKernelMatrix(Img_BinMatPad, Len_S, iPad, jPad);
                    double[,] mat2 = pm.ConvertIntToDouble(mat1);
                    double G_x = pm.DotProduct2Matrix(mat2, s_x);
                    double G_y = pm.DotProduct2Matrix(mat2, s_y);
                    double G_xy = Math.Sqrt(Math.Pow(G_x, 2) + Math.Pow(G_y, 2));
                    // Any non-zero Sobel response is set to 255, so edge strength is dropped and
                    // only edge presence is kept.
                    if (G_xy > 0)
                    {
                        G_xy = 255;
                    }
                    Img_Bound[i, j] = G_xy;
                    if (Img_Bound[i, j] > 0)
                    {
                        // Only edge pixels more than Bw pixels from every image border become
                        // boundary points, so the image frame does not count toward the radius.
                        if (i > Bw && j > Bw && i < (Height - Bw) && j < (Width - Bw))
                        {
                            // Points are stored as {x, y}, i.e. {column, row}, to line up with
                            // mat_c = {x_c, y_c} in the radius loop.
                            int[,] mat3 = { { j, i } };
                            Boundary.Add(mat3);
                        }
                    }
                }
            }
            int[,] Img_Bound_Int = pm.ConvertDoubleToInt(Img_Bound);
            // remove boundary edges
            Img_Bound_Int = pm3.RemoveEdge(Img_Bound_Int, Bw);
            Bitmap Img_Edges = pm3.ConvertGrayScaleMatrixToGrayImage(Img_Bound_Int);

            int[,] Img_BInv = new int[Height, Width];
            List<int> x_cor = new List<int>();
            List<int> y_cor = new List<int>();
            // invert binary image
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    if (Img_BinMat[i, j] > 0)
                    {
                        Img_BInv[i, j] = 1;
                    }
                }
            }

            // get all columns
            List<int> x_cor_candid = new List<int>();
            for (int j = 0; j < Width; j++)
            {
                int sswt = 0;
                for (int i = 0; i < Height; i++)
                {
                    sswt = sswt + Img_BinMat[i, j];
                }
                if (sswt > 0)
                {
                    x_cor_candid.Add(j);
                }
            }

            // estimate depth
            int[] B_sum = new int[Width];
            double B_max = 0;
            double B_total = 0;
            for (int j = 0; j < Width; j++)
            {
                for (int i = 0; i < Height; i++)
                {
                    B_sum[j] = B_sum[j] + Img_BInv[i, j];
                }
                if (B_sum[j] > B_max)
                {
                   B_max = B_sum[j];
                }
                B_total = B_total + Convert.ToDouble(B_sum[j]);
            }

            // get all x coordinates
            double[] x_cor_all = new double[Width];
            for (int j = 0; j < Width; j++)
            {
                x_cor_all[j] = j;
            }

            // get y pixels count of pavement in each slice
            int[] idxx = new int[Width];

            int Idx_Max = x_cor_candid.Count;
            for (int i = 0; i < Idx_Max; i++)
            {
                int j = x_cor_candid[i];
                int Idx = 0;
                // Runs only for columns in x_cor_candid, which hold at least one non-zero pixel,
                // so the scan stops inside the column.
                while (Img_BInv[Idx, j] == 0)
                {
                    Idx = Idx + 1;
                }
                idxx[j] = Idx;
            }

            // get y coordinates
            double[] y_cor_all = new double[Width];
            for (int j = 0; j < Width; j++)
            {
                // B_sum[j] / 2 is integer division before the conversion, so odd counts lose the
                // half pixel; e.g. top row 40 with 25 patch pixels gives 52, not 52.5.
                y_cor_all[j] = Convert.ToDouble(idxx[j]) + Convert.ToDouble(B_sum[j] / 2);
            }

            // compute central coordinates
            double sumX = 0;
            double sumY = 0;
            for (int j = 0; j < Width; j++)
            {
                sumX = sumX + (x_cor_all[j] * B_sum[j]);
                sumY = sumY + (y_cor_all[j] * B_sum[j]);
            }
            // The centre is the mean of all patch pixels, with each column weighted by its pixel
            // count; B_total of zero (no patch pixels) makes both values NaN.
            double x_c = sumX/B_total;
            double y_c = sumY/B_total;
            Console.WriteLine("x_c = {0}. y_c = {1}.", x_c, y_c);

            double Rad_mean = 0;
            int Num_allboundaryPoints = Boundary.Count;
            double[,] mat_c = { { x_c, y_c } };

            // get mean radii
            for(int i = 0; i < Num_allboundaryPoints; i++)
            {
                double rad = 0;
                for(int j =0; j < 2; j++)
                {
                    rad = rad + Math.Pow((Convert.ToDouble(Boundary[i][0, j])-mat_c[0,j]), 2);
                }
                Rad_mean = Rad_mean + Math.Sqrt(rad);
            }
            // With no boundary points this is 0/0 and rad_mean becomes NaN.
            double rad_mean = Rad_mean / Convert.ToDouble(Num_allboundaryPoints);
            // A NaN radius cannot be drawn or classed.
            if (Num_allboundaryPoints == 0)
            {
                Console.WriteLine("No patch boundary was found.");
                Img_Orig.Dispose();
                return;
            }

            Bitmap Img_Circle = pm3.DrawCircle(Img_Orig, Convert.ToInt32(x_c), Convert.ToInt32(y_c), Convert.ToInt32(rad_mean), false, Color.Red, 1, Color.Red);
            Img_Orig.Dispose();

            // scaleFactor is taken as millimetres per pixel, so radius is in mm.
            double radius = scaleFactor * rad_mean;
            Console.WriteLine("Radius of the test = {0} (mm).", radius);
            // Compute Mean Texture Depth (hi)
            double test_hi = (1e5 / (Math.PI *((2*radius)*(2*radius))));
            Console.WriteLine("Test_hi = {0}.", test_hi);
            // assign texture
            string Class = " ";
            // The bands meet at 0.2, 0.45, 0.8 and 1.2, and each value fits exactly one of them;
            // 1.2 itself counts as "Rough".
            if (test_hi < 0.2) Class = "Very Smooth";
            if (test_hi >= 0.2 && test_hi < 0.45) Class = "Smooth";
            if (test_hi >= 0.45 && test_hi < 0.8) Class = "Moderately Smooth";
            if (test_hi >= 0.8 && test_hi <= 1.2) Class = "Rough";
            if (test_hi > 1.2) Class = "Very Rough";
            Console.WriteLine("Road surface class is {0}.", Class);
        }

        static void Main(string[] args)
        {
            Stopwatch time = Stopwatch.StartNew();
            // ARCSLBP or LTP writes that feature dataset; with no argument the mean texture depth runs.
            var pm2 = new mTexture();
            if (args.Length > 0 && args[0] == "ARCSLBP")
            {
                pm2.ExtractData_Color_ARCSLBP();
            }
            else if (args.Length > 0 && args[0] == "LTP")
            {
                pm2.ExtractData_Color_LTP();
            }
            else
            {
                Compute_MeanTextureDepth();
            }
            // The elapsed time includes the time spent waiting for console input.
            Console.WriteLine("Execution time = {0} (ms).", time.ElapsedMilliseconds);
            time.Stop();
            Console.ReadLine();
        }
    }
}
