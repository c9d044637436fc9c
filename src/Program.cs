/*
 * Measures a pavement test patch in a photo and classes the road surface by its mean texture
 * depth, or runs one of two texture feature extractions when an argument selects it. The image
 * path and a scale factor come from the console. The image is grayed, median-filtered and
 * Otsu-binarized, then flipped if needed so the central patch is foreground. Sobel edges give the
 * patch boundary points, and the column profile of the foreground gives a weighted centre. The
 * mean distance from that centre to the boundary, scaled to millimetres, sets the depth and the
 * class.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;

namespace ConsoleApp1
{
    class Program
    {
        /// <summary>
        /// Runs the whole measurement from console input to printed class; it returns early, with
        /// only a message, when no boundary point survives the margin filter.
        /// </summary>
        public static void Compute_MeanTextureDepth()
        {
            var Obj_Mtr = new mMatrix();
            var Obj_ImPro = new mImageProcessing();

            // Input Pavement Image
            Console.WriteLine("Enter image location (e.g. D:/SPT_0.bmp):");
            string path_Pave = Console.ReadLine();
            Console.WriteLine("Enter conversion scale factor (e.g. 1.5):");
            double scaleFactor = Convert.ToDouble(Console.ReadLine());

            Bitmap Img_Orig = new Bitmap(path_Pave);
            // Image Conversion to Gray Scale
            Bitmap Img_Gray = Obj_ImPro.ConvertToGrayScale(Img_Orig);
            // Median filter with an 11*11 window (S = 5)
            Bitmap Img_GrayMed = Obj_ImPro.MedianFilterMeanPatch(Img_Gray, 5);
            // Each intermediate bitmap is disposed as soon as the next stage has produced its
            // output, so only the original stays open for the final drawing.
            Img_Gray.Dispose();
            // Otsu Binarization
            Bitmap Img_Bin = Obj_ImPro.OtsuImageBinarization(Img_GrayMed);
            Img_GrayMed.Dispose();
            int Height = Img_Bin.Height;
            int Width = Img_Bin.Width;
            int[,] Img_BinMat = Obj_ImPro.ConvertGrayImageToMatrix(Img_Bin);
            // The patch is assumed to cover the image centre; a zero there means the binarization
            // made it background, so the image is inverted.
            if (Img_BinMat[(Height / 2), (Width / 2)] == 0)
            {
                Bitmap Img_BinRev = Obj_ImPro.ReverseImage(Img_Bin);
                Img_Bin.Dispose();
                Img_Bin = Img_BinRev;
            }
            // get pavement selected binary image pMatrix
            Img_BinMat = Obj_ImPro.ConvertGrayImageToMatrix(Img_Bin);
            Img_Bin.Dispose();

            // Define Sobel operators        
            double[,] s_x = { { -1, 0, 1 }, { -2, 0, 2 }, { -1, 0, 1 } };
            double[,] s_y = { { -1, -2, -1}, { 0, 0, 0}, { 1, 2, 1 } };

            // Zero Padding
            int[,] Img_BinMatPad = Obj_ImPro.ZerosPatchMatrix(Img_BinMat, 1);

            // Find Boundary 
            double[,] Img_Bound = Obj_Mtr.CreatZerosMatrix(Height, Width);
            // A kernel half-size of 1 matches the one-pixel zero padding, so pixel (i, j) sits at
            // (i+1, j+1) in the padded matrix and every 3×3 window stays in range.
            int Len_S = 1;
            List<int[,]> Boundary = new List<int[,]>();
            // Edge pixels with i or j within Bw of the border are left out of Boundary; with Bw =
            // 2, only rows 3 to Height-3 and columns 3 to Width-3 qualify.
            int Bw = 2;
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    int iPad = i + 1;
                    int jPad = j + 1;
                    int[,] Kernel = Obj_ImPro.ExtractKernelMatrix(Img_BinMatPad, Len_S, iPad, jPad);
                    double[,] Kernel_f = Obj_Mtr.ConvertIntToDouble(Kernel);
                    double G_x = Obj_Mtr.DotProduct2Matrix(Kernel_f, s_x);
                    double G_y = Obj_Mtr.DotProduct2Matrix(Kernel_f, s_y);
                    double G_xy = Math.Sqrt(Math.Pow(G_x, 2) + Math.Pow(G_y, 2));
                    // Any nonzero gradient magnitude becomes 255, turning the result into a
                    // one-value edge map.
                    if (G_xy > 0)
                    {
                        G_xy = 255;
                    }
                    Img_Bound[i, j] = G_xy;
                    if (Img_Bound[i, j] > 0)
                    {
                        if (i > Bw && j > Bw && i < (Height - Bw) && j < (Width - Bw))
                        {
                            // Stored as x then y, the same order as mat_c, so the distance loop
                            // pairs column with column.
                            int[,] Point = { { j, i } };
                            Boundary.Add(Point);
                        }
                    }
                }
            }
            int[,] Img_Bound_Int = Obj_Mtr.ConvertDoubleToInt(Img_Bound);
            // remove boundary edges
            Img_Bound_Int = Obj_ImPro.RemoveEdge(Img_Bound_Int, Bw);
            Bitmap Img_Edges = Obj_ImPro.ConvertGrayScaleMatrixToGrayImage(Img_Bound_Int);

            int[,] Img_Mask = new int[Height, Width];
            // binary image as 0 and 1
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    if (Img_BinMat[i, j] > 0)
                    {
                        Img_Mask[i, j] = 1;
                    }
                }
            }

            // get all columns
            List<int> x_cor_candid = new List<int>();
            for (int j = 0; j < Width; j++)
            {
                int ColumnSum = 0;
                for (int i = 0; i < Height; i++)
                {
                    ColumnSum = ColumnSum + Img_BinMat[i, j];
                }
                if (ColumnSum > 0)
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
                    B_sum[j] = B_sum[j] + Img_Mask[i, j];
                }
                if (B_sum[j] > B_max)
                {
                   B_max = B_sum[j];
                }
                B_total = B_total + B_sum[j];
            }

            // get all x coordinates
            double[] x_cor_all = new double[Width];
            for (int j = 0; j < Width; j++)
            {
                x_cor_all[j] = j;
            }

            // get the top row of the patch in each column
            int[] Top_Idx = new int[Width];

            int Idx_Max = x_cor_candid.Count;
            for (int i = 0; i < Idx_Max; i++)
            {
                int j = x_cor_candid[i];
                int Idx = 0;
                // This loop ends because every candidate column holds at least one foreground
                // pixel, which is also a 1 in Img_Mask.
                while (Img_Mask[Idx, j] == 0)
                {
                    Idx = Idx + 1;
                }
                Top_Idx[j] = Idx;
            }

            // get y coordinates
            double[] y_cor_all = new double[Width];
            for (int j = 0; j < Width; j++)
            {
                // B_sum[j] / 2 is integer division before the conversion: a top row of 10 with 7
                // foreground pixels gives y = 10 + 3 = 13.
                y_cor_all[j] = Convert.ToDouble(Top_Idx[j]) + Convert.ToDouble(B_sum[j] / 2);
            }

            // compute central coordinates
            double sumX = 0;
            double sumY = 0;
            for (int j = 0; j < Width; j++)
            {
                sumX = sumX + (x_cor_all[j] * B_sum[j]);
                sumY = sumY + (y_cor_all[j] * B_sum[j]);
            }
            // Each column weighs by its foreground count: columns 4 and 6 with counts 1 and 3 give
            // x_c = (4 + 18) / 4 = 5.5. A zero B_total yields NaN.
            double x_c = sumX/B_total;
            double y_c = sumY/B_total;
            Console.WriteLine("x_c = {0}. y_c = {1}.", x_c, y_c);

            double Rad_sum = 0;
            int Num_allboundaryPoints = Boundary.Count;
            double[,] mat_c = { { x_c, y_c } };

            // get mean radii
            for(int i = 0; i < Num_allboundaryPoints; i++)
            {
                double rad = 0;
                for(int j =0; j < 2; j++)
                {
                    // Squared difference of x, then of y, from the centre.
                    rad = rad + Math.Pow((Boundary[i][0, j]-mat_c[0,j]), 2);
                }
                Rad_sum = Rad_sum + Math.Sqrt(rad);
            }
            // With no boundary points this is 0 / 0, giving NaN, which the next check catches
            // before it reaches drawing or scaling.
            double rad_mean = Rad_sum / Num_allboundaryPoints;
            // A NaN radius cannot be drawn or classed.
            if (Num_allboundaryPoints == 0)
            {
                Console.WriteLine("No patch boundary was found.");
                Img_Orig.Dispose();
                return;
            }

            // Convert.ToInt32 rounds half to even, so 12.5 becomes 12 and 13.5 becomes 14.
            Bitmap Img_Circle = Obj_ImPro.DrawCircle(Img_Orig, Convert.ToInt32(x_c), Convert.ToInt32(y_c), Convert.ToInt32(rad_mean), false, Color.Red, 1, Color.Red);
            Img_Orig.Dispose();

            double radius = scaleFactor * rad_mean;
            Console.WriteLine("Radius of the test = {0} (mm).", radius);
            // Compute Mean Texture Depth (hi)
            double test_hi = (1e5 / (Math.PI *((2*radius)*(2*radius))));
            Console.WriteLine("Test_hi = {0}.", test_hi);
            // assign texture
            string Class = " ";
            // The bands do not overlap, so at most one assignment applies; a NaN value matches
            // none and leaves the single space.
            if (test_hi < 0.2) Class = "Very Smooth";
            if (test_hi >= 0.2 && test_hi < 0.45) Class = "Smooth";
            if (test_hi >= 0.45 && test_hi < 0.8) Class = "Moderately Smooth";
            if (test_hi >= 0.8 && test_hi <= 1.2) Class = "Rough";
            if (test_hi > 1.2) Class = "Very Rough";
            Console.WriteLine("Road surface class is {0}.", Class);
        }

        static void Main(string[] args)
        {
            // The timer covers the whole run, including the time spent waiting for console input.
            Stopwatch time = Stopwatch.StartNew();
            // ARCSLBP or LTP writes that feature dataset; with no argument the mean texture depth runs.
            var Obj_Texture = new mTexture();
            // Only an exact, case-sensitive first argument selects a feature extraction; any other
            // argument falls through to the depth measurement.
            if (args.Length > 0 && args[0] == "ARCSLBP")
            {
                Obj_Texture.ExtractData_Color_ARCSLBP();
            }
            else if (args.Length > 0 && args[0] == "LTP")
            {
                Obj_Texture.ExtractData_Color_LTP();
            }
            else
            {
                Compute_MeanTextureDepth();
            }
            Console.WriteLine("Execution time = {0} (ms).", time.ElapsedMilliseconds);
            time.Stop();
            // Waits for Enter so the console output stays visible before the program exits.
            Console.ReadLine();
        }
    }
}
