/*
 * Turns images into fixed-length numeric feature rows for classification. The two ExtractData
 * methods read bitmaps from numbered class folders and build one row per image from 18 colour
 * statistics plus a texture histogram. They put the class index in the last column and write the
 * stacked rows to a CSV through mMatrix. Colour statistics come from 256-bin normalized histograms
 * of each channel. Texture histograms count per-pixel codes, each computed from the 3x3 block that
 * ExtractKernelMatrix returns around a pixel; every code variant pairs a single-block method with
 * an image-level method that builds and counts the codes.
 */
using System.Collections.Generic;
using System;


namespace ConsoleApp1
{

    /// <summary>
    /// Has no fields; every method works only on its arguments and on helper objects it creates
    /// itself, so the methods can be called in any order.
    /// </summary>
    class mTexture
    {

        /// <summary>
        /// Builds the labelled table for the colour plus attractive/repulsive feature set: 5
        /// classes of 625 images give 3125 rows of 274 features plus the class index. Images come
        /// from C{i}/image{j}.bmp under a fixed drive and folder.
        /// </summary>
        public void ExtractData_Color_ARCSLBP()
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();
            mMatrix Obj_Mtr = new mMatrix();

            char DriveLetter = 'G';

            // k is the number of class folders and n the images per folder; both loops expect the
            // files to be numbered from 0 with no gaps.
            int k = 5;
            int n = 625;
            // 18 colour values plus two 128-bin code histograms give 274 feature columns, so the
            // label lands in column 274.
            int NoOfTextures = 18 + 128 + 128;
            
            // The table starts with no rows, and every image adds one row below it.
            double[,] ExtractedData = new double[0, NoOfTextures + 1];

            for (int i = 0; i < k; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    Console.WriteLine("class = {0}. image = {1}.", i, j);
                    System.Drawing.Bitmap ImageX = new System.Drawing.Bitmap(DriveLetter.ToString() + ":/NewC#Learning/resources/Objects/C" + i.ToString() + "/image" + j.ToString() + ".bmp");

                    System.Drawing.Bitmap ImageX_GS = Obj_ImPro.ConvertToGrayScale(ImageX);

                    // Index 0 holds the attractive histogram and index 1 the repulsive one, both
                    // as raw pixel counts rather than fractions.
                    List<double[,]> ARCSLBP = ARCS_LocalBinaryPatternImage(ImageX_GS);
                    double[,] ARCSLBP_A = ARCSLBP[0];
                    double[,] ARCSLBP_R = ARCSLBP[1];

                    double[,] ColorTexture = ExtractColorTexture(ImageX);

                    // The order of the two joins fixes the column layout: 0-17 colour, 18-145
                    // attractive, 146-273 repulsive.
                    double[,] Features = Obj_Mtr.Append_Two_Matrix_Xaxis(ColorTexture, ARCSLBP_A);
                    Features = Obj_Mtr.Append_Two_Matrix_Xaxis(Features, ARCSLBP_R);
                    double[,] LabelledRow = new double[1, NoOfTextures + 1];
                    // Copies the first NoOfTextures columns of Features into a row one column
                    // wider, keeping the last column free for the label.
                    for (int l = 0; l < NoOfTextures; l++)
                    {
                        LabelledRow[0, l] = Features[0, l];
                    }
                    // The label is the folder index i, so the rows of one class are contiguous in
                    // the output, all 625 rows of class 0 first.
                    LabelledRow[0, NoOfTextures] = i;
                    // The table returned by Append_Two_Matrix_Yaxis becomes the input for the next
                    // image, so the CSV row order follows the loop order.
                    ExtractedData = Obj_Mtr.Append_Two_Matrix_Yaxis(ExtractedData, LabelledRow);
                    // Both bitmaps are released only after all features of this image have been
                    // copied into the table.
                    ImageX.Dispose();
                    ImageX_GS.Dispose();
                }
            }

            // Written once after the loops end, so an exception from any image, such as an
            // unreadable file, leaves no CSV behind.
            Obj_Mtr.WriteMatrixToCsvFile(ExtractedData, DriveLetter.ToString() + ":/NewC#Learning/resources/ExtractedData_Color_ARCSLBP.csv");
        }




        /// <summary>
        /// Same loop, paths and row building as ExtractData_Color_ARCSLBP, but the texture part is
        /// the joined upper and lower ternary histograms, written to a separate CSV.
        /// </summary>
        public void ExtractData_Color_LTP()
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();
            mMatrix Obj_Mtr = new mMatrix();

            char DriveLetter = 'G';
            
            int k = 5;
            int n = 625;
            // Row layout: 18 colour values, then the 58-bin upper and the 58-bin lower ternary
            // histograms. That is 134 features, with the label in column 134.
            int NoOfTextures = 18 + 58 + 58;
            
            double[,] ExtractedData = new double[0, NoOfTextures + 1];
            
            for (int i = 0; i < k; i++)
                {
                for (int j = 0; j < n; j++)
                    {
                    Console.WriteLine("class = {0}. image = {1}.", i, j);
                    System.Drawing.Bitmap ImageX = new System.Drawing.Bitmap(DriveLetter.ToString() + ":/NewC#Learning/resources/Objects/C" + i.ToString() + "/image" + j.ToString() + ".bmp");

                    System.Drawing.Bitmap ImageX_GS = Obj_ImPro.ConvertToGrayScale(ImageX);

                    // Returns 116 normalized columns, upper first, so Features is laid out as
                    // colour 0-17, upper 18-75, lower 76-133.
                    double[,] LTP = LocalTernaryPatternImage(ImageX_GS);

                    double[,] ColorTexture = ExtractColorTexture(ImageX);

                    double[,] Features = Obj_Mtr.Append_Two_Matrix_Xaxis(ColorTexture, LTP);
                    double[,] LabelledRow = new double[1, NoOfTextures + 1];
                    for (int l = 0; l < NoOfTextures; l++)
                        {
                        LabelledRow[0, l] = Features[0, l];
                        }
                    LabelledRow[0, NoOfTextures] = i;
                    ExtractedData = Obj_Mtr.Append_Two_Matrix_Yaxis(ExtractedData, LabelledRow);
                    ImageX.Dispose();
                    ImageX_GS.Dispose();
                }
            }

            Obj_Mtr.WriteMatrixToCsvFile(ExtractedData, DriveLetter.ToString() + ":/NewC#Learning/resources/ExtractedData_Color_LTP.csv");
        }




        /// <summary>
        /// Standard deviation from the normalized histogram: the square root of the sum of (i -
        /// mean)^2 * p(i) over levels 0..255. Example: half the pixels at 0 and half at 2 give mean
        /// 1 and sqrt(0.5*1 + 0.5*1) = 1. Values outside 0..255 never reach the histogram.
        /// </summary>
        public double Std_Color(int[,] X)
        {
            double[,] P_Hist = NormalizedMatrixHistogram(X);

            double Mean = Mean_Color(X);

            double sum_Std = 0;
            for (int i = 0; i < 256; i++)
            {
                sum_Std = sum_Std + ((i - Mean) * (i - Mean) * P_Hist[i, 0]);
            }

            return Math.Sqrt(sum_Std);
        }

        /// <summary>
        /// Histogram-weighted sum of levels; a 2x2 channel of 10, 10, 20, 20 puts 0.5 in bins 10
        /// and 20, so the mean is 5 + 10 = 15.
        /// </summary>
        public double Mean_Color(int[,] X)
        {
            double[,] P_Hist = NormalizedMatrixHistogram(X);

            double sum_Mean = 0;
            for (int i = 0; i < 256; i++)
            {
                sum_Mean = sum_Mean + (i * P_Hist[i, 0]);
            }

            return sum_Mean;
        }

        /// <summary>
        /// Full scan seeded with X[0,0], so an empty matrix throws IndexOutOfRangeException. Unlike
        /// the histogram statistics it also sees values outside 0..255.
        /// </summary>
        public int Max_Color(int[,] X)
            {
            int MaxElement = X[0, 0];
            int RowSize = X.GetLength(0);
            int ColSize = X.GetLength(1);

            for (int a = 0; a < RowSize; a++)
                {
                for (int s = 0; s < ColSize; s++)
                    {
                    if (X[a, s] > MaxElement)
                        {
                        MaxElement = X[a, s];
                        }
                    }
                }

             return MaxElement;
            }

        /// <summary>
        /// Mirror of Max_Color with the same X[0,0] seed and the same behaviour on an empty matrix.
        /// </summary>
        public int Min_Color(int[,] X)
            {
            int RowSize = X.GetLength(0);
            int ColSize = X.GetLength(1);
            int MinElement = X[0, 0];

            for (int a = 0; a < RowSize; a++)
                {
                for (int s = 0; s < ColSize; s++)
                    {
                    if (X[a, s] < MinElement)
                        {
                        MinElement = X[a, s];
                        }
                    }
                }

             return MinElement;
            }

        /// <summary>
        /// Difference of the extremes; a channel spanning 12 to 200 gives 188, and a single-valued
        /// channel gives 0.
        /// </summary>
        public double Range_Color(int[,] X)
            {
            int max = Max_Color(X);
            int min = Min_Color(X);

            return Convert.ToDouble(max - min);
            }

        /// <summary>
        /// Shannon entropy in bits, since log10(p)/log10(2) equals log2(p). A channel split evenly
        /// between two levels gives 1, and a single-valued channel gives 0.
        /// </summary>
        public double Entropy_Color(int[,] X)
        {
            double[,] NormHist = NormalizedMatrixHistogram(X);

            double Entropy = 0;
            for (int i = 0; i < 256; i++)
            {
                // Empty bins are skipped because log of 0 is negative infinity and 0 times
                // infinity would turn the sum into NaN.
                if (NormHist[i, 0] > 0)
                {
                    Entropy = Entropy + NormHist[i, 0] * Math.Log10(NormHist[i, 0]) / Math.Log10(2);
                }
            }
            // Each term p*log2(p) is zero or negative, so the negation makes the result
            // non-negative.
            Entropy = (-1) * Entropy;

            return Entropy;
        }

        /// <summary>
        /// Third central moment over the cube of the deviation; the sign tells which side of the
        /// mean the heavier tail lies on.
        /// </summary>
        public double Skewness_Color(int[,] X)
        {
            double[,] P_Hist = NormalizedMatrixHistogram(X);
            double Std = Std_Color(X);
            double Mean = Mean_Color(X);

            double sum_Skewness = 0;
            for (int i = 0; i < 256; i++)
            {
                sum_Skewness = sum_Skewness + Math.Pow(i - Mean, 3) * (P_Hist[i, 0]);
            }

            // The 0.00001 keeps the division finite when Std is 0, that is when every pixel has
            // one level; the numerator is then 0 too, so the skewness comes out 0.
            double Skewness = sum_Skewness / (Math.Pow(Std, 3) + 0.00001);

            return Skewness;
        }

        /// <summary>
        /// Fourth central moment over Std^4. With half the pixels at 0 and half at 2, both the
        /// moment and Std^4 are 1, giving 1/1.00001, about 0.99999.
        /// </summary>
        public double Kurtosis_Color(int[,] X)
        {
            double[,] P_Hist = NormalizedMatrixHistogram(X);
            double Mean = Mean_Color(X);
            double Std = Std_Color(X);

            double sum_Kurtosis = 0;
            for (int i = 0; i < 256; i++)
            {
                sum_Kurtosis = sum_Kurtosis + Math.Pow(i - Mean, 4) * (P_Hist[i, 0]);
            }
            // The same guard as in Skewness_Color makes a flat channel yield 0 instead of NaN.
            double Kurtosis = sum_Kurtosis / (Math.Pow(Std, 4) + 0.00001);

            return Kurtosis;
        }









        /// <summary>
        /// Returns a 256x1 column of level frequencies. Entries outside 0..255 are not binned but
        /// are still counted in the divisor, so the bins then sum to less than 1. An empty matrix
        /// gives 0/0, so every bin is NaN.
        /// </summary>
        public double[,] NormalizedMatrixHistogram(int[,] X)
        {
            int RowSize = X.GetLength(0);
            int ColSize = X.GetLength(1);
            double[,] Hist = new double[256, 1];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = X[i, j];
                    // Each element is added to the bin equal to its value; at most one k can
                    // match.
                    for (int k = 0; k < 256; k++)
                    {
                        if (element == k)
                        {
                            Hist[k, 0] = Hist[k, 0] + 1;
                        }
                    }
                }
            }

            double[,] NormHist = new double[256, 1];
            for (int i = 0; i < 256; i++)
            {
                NormHist[i, 0] = Hist[i, 0] / ((double)X.GetLength(0) * (double)X.GetLength(1));
            }

            return NormHist;
        }

        /// <summary>
        /// Returns the 1x18 colour row: columns 0-2 mean, 3-5 deviation, 6-8 skewness, 9-11
        /// kurtosis, 12-14 entropy, 15-17 range. Each triple follows list positions 0, 1 and 2 of
        /// ConvertRgbImageToMatrices, stored as R, G, B.
        /// </summary>
        public double[,] ExtractColorTexture(System.Drawing.Bitmap ImageX)
        {
            int NoOfColorTextures = 18;
            double[,] ColorTextures = new double[1, NoOfColorTextures];

            mImageProcessing Obj_ImPro = new mImageProcessing();
            // Each channel matrix feeds six statistics, and each histogram-based statistic builds
            // its own histogram from it.
            List<int[,]> SplitImage = Obj_ImPro.ConvertRgbImageToMatrices(ImageX);

            double MeanR = Mean_Color(SplitImage[0]);
            double MeanG = Mean_Color(SplitImage[1]);
            double MeanB = Mean_Color(SplitImage[2]);
            ColorTextures[0, 0] = MeanR;
            ColorTextures[0, 1] = MeanG;
            ColorTextures[0, 2] = MeanB;

            double StdR = Std_Color(SplitImage[0]);
            double StdG = Std_Color(SplitImage[1]);
            double StdB = Std_Color(SplitImage[2]);
            ColorTextures[0, 3] = StdR;
            ColorTextures[0, 4] = StdG;
            ColorTextures[0, 5] = StdB;

            double SkewR = Skewness_Color(SplitImage[0]);
            double SkewG = Skewness_Color(SplitImage[1]);
            double SkewB = Skewness_Color(SplitImage[2]);
            ColorTextures[0, 6] = SkewR;
            ColorTextures[0, 7] = SkewG;
            ColorTextures[0, 8] = SkewB;

            double KurtR = Kurtosis_Color(SplitImage[0]);
            double KurtG = Kurtosis_Color(SplitImage[1]);
            double KurtB = Kurtosis_Color(SplitImage[2]);
            ColorTextures[0, 9] = KurtR;
            ColorTextures[0, 10] = KurtG;
            ColorTextures[0, 11] = KurtB;

            double EntropyR = Entropy_Color(SplitImage[0]);
            double EntropyG = Entropy_Color(SplitImage[1]);
            double EntropyB = Entropy_Color(SplitImage[2]);
            ColorTextures[0, 12] = EntropyR;
            ColorTextures[0, 13] = EntropyG;
            ColorTextures[0, 14] = EntropyB;

            double RangeR = Range_Color(SplitImage[0]);
            double RangeG = Range_Color(SplitImage[1]);
            double RangeB = Range_Color(SplitImage[2]);
            ColorTextures[0, 15] = RangeR;
            ColorTextures[0, 16] = RangeG;
            ColorTextures[0, 17] = RangeB;

            return ColorTextures;
        }

        /// <summary>
        /// Computes the same attractive and repulsive 128-bin count histograms as
        /// ARCS_LocalBinaryPatternImage, but returns them joined into one 1x256 row with the
        /// attractive counts first.
        /// </summary>
        public double[,] ARCS_LocalBinaryPatternImageV0(System.Drawing.Bitmap InputImage)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal_A = new int[RowSize, ColSize];
            int[,] LocalPatternDecimal_R = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    // The whole ImageMatrix is passed so that each code can compare the centre
                    // with the image-wide mean grey level.
                    LocalPatternDecimal_A[i, j] = Attractive_CS_LBP_1Block(Xpx, ImageMatrix);
                    LocalPatternDecimal_R[i, j] = Repulsive_CS_LBP_1Block(Xpx, ImageMatrix);
                }
            }


            // BlockList[k] equals k, so the scan adds each code to the bin numbered by the code.
            // The 7-bit codes always lie in 0..127, so every pixel is counted once and each
            // histogram sums to RowSize*ColSize.
            int[] BlockList = new int[128];
            for (int i = 0; i < 128; i++)
            {
                BlockList[i] = i;
            }
            double[,] LBP_Hist_A = new double[1, 128];
            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal_A[i, j];
                    for (int k = 0; k < 128; k++)
                    {
                        if (element == BlockList[k])
                        {
                            LBP_Hist_A[0, k] = LBP_Hist_A[0, k] + 1;
                        }
                    }
                }
            }

            double[,] LBP_Hist_R = new double[1, 128];
            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal_R[i, j];
                    for (int k = 0; k < 128; k++)
                    {
                        if (element == BlockList[k])
                        {
                            LBP_Hist_R[0, k] = LBP_Hist_R[0, k] + 1;
                        }
                    }
                }
            }

            mMatrix Obj_Mtrx = new mMatrix();
            double[,] LBP_Hist = Obj_Mtrx.Append_Two_Matrix_Xaxis(LBP_Hist_A, LBP_Hist_R);

            return LBP_Hist;
        }

        /// <summary>
        /// Computes attractive and repulsive codes for every pixel and counts them into two 128-bin
        /// histograms. Unlike the LTP, LBP and CS-LBP methods, the counts are not divided by the
        /// pixel count.
        /// </summary>
        public List<double[,]> ARCS_LocalBinaryPatternImage(System.Drawing.Bitmap InputImage)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal_A = new int[RowSize, ColSize];
            int[,] LocalPatternDecimal_R = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    // Each pixel gets both codes from the same block, so the two histograms always
                    // hold the same total.
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    LocalPatternDecimal_A[i, j] = Attractive_CS_LBP_1Block(Xpx, ImageMatrix);
                    LocalPatternDecimal_R[i, j] = Repulsive_CS_LBP_1Block(Xpx, ImageMatrix);
                }
            }


            int[] BlockList = new int[128];
            for (int i = 0; i < 128; i++)
            {
                BlockList[i] = i;
            }

            double[,] LBP_Hist_A = new double[1, 128];
            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal_A[i, j];
                    for (int k = 0; k < 128; k++)
                    {
                        if (element == BlockList[k])
                        {
                            LBP_Hist_A[0, k] = LBP_Hist_A[0, k] + 1;
                        }
                    }
                }
            }

            double[,] LBP_Hist_R = new double[1, 128];
            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal_R[i, j];
                    for (int k = 0; k < 128; k++)
                    {
                        if (element == BlockList[k])
                        {
                            LBP_Hist_R[0, k] = LBP_Hist_R[0, k] + 1;
                        }
                    }
                }
            }

            // The list order matters: ExtractData_Color_ARCSLBP reads index 0 as attractive and
            // index 1 as repulsive.
            return new List<double[,]> { LBP_Hist_A, LBP_Hist_R };
        }

        /// <summary>
        /// Builds a 7-bit code for one block with centre gc. Bits 6 to 4 test whether the local
        /// median, the global mean of I_Matrix and the local mean are at least gc. Bits 3 to 0 are
        /// set when both pixels of the opposite pairs (P3,P7), (P2,P6), (P1,P5) and (P0,P4) are at
        /// least gc. The result lies in 0..127.
        /// </summary>
        public int Attractive_CS_LBP_1Block(int[,] X, int[,] I_Matrix)
        {
            // P lists the neighbours as right, top-right, top, top-left, left, bottom-left,
            // bottom, bottom-right, so P[i] and P[i+4] are always opposite.
            int[,] P = new int[1, 8];
            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int gc = X[1, 1];

            int[] BC = new int[7];

            int MedianValue = LocalMedianOf3x3Patch(X);
            BC[0] = HeavisideStepFunction(MedianValue, gc);

            int AverageGlobal = AverageGlobalGrayLevel(I_Matrix);
            BC[1] = HeavisideStepFunction(AverageGlobal, gc);

            int AverageLocal = AverageLocalGrayLevel(X);
            BC[2] = HeavisideStepFunction(AverageLocal, gc);

            // Example with CreateTrial3x3Patch (gc 77): the pairs (25,12), (128,112), (102,99) and
            // (58,69) give bits 0,1,1,0, worth 4 + 2 = 6 in the low four bits.
            BC[3] = AttractiveBinaryThreshold(P[0, 3], P[0, 7], gc);
            BC[4] = AttractiveBinaryThreshold(P[0, 2], P[0, 6], gc);
            BC[5] = AttractiveBinaryThreshold(P[0, 1], P[0, 5], gc);
            BC[6] = AttractiveBinaryThreshold(P[0, 0], P[0, 4], gc);

            // The weights run 64, 32, ..., 1, so BC[0], the median test, is the most significant
            // bit.
            int[] t = new int[7];
            for (int i = 0; i < 7; i++)
            {
                t[i] = Convert.ToInt32(Math.Pow(2, 6 - i));
            }

            int SUM = 0;
            for (int i = 0; i < 7; i++)
            {
                SUM = SUM + t[i] * BC[i];
            }

            return SUM;
        }

        /// <summary>
        /// Same layout as Attractive_CS_LBP_1Block, but a pair bit is set when both pixels are at
        /// most gc. For the trial patch the pair bits are 1,0,0,1, worth 8 + 1 = 9.
        /// </summary>
        public int Repulsive_CS_LBP_1Block(int[,] X, int[,] I_Matrix)
        {
            int[,] P = new int[1, 8];
            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int gc = X[1, 1];

            int[] BC = new int[7];

            int MedianValue = LocalMedianOf3x3Patch(X);
            BC[0] = HeavisideStepFunction(MedianValue, gc);

            int AverageGlobal = AverageGlobalGrayLevel(I_Matrix);
            BC[1] = HeavisideStepFunction(AverageGlobal, gc);

            int AverageLocal = AverageLocalGrayLevel(X);
            BC[2] = HeavisideStepFunction(AverageLocal, gc);

            BC[3] = RepulsiveBinaryThreshold(P[0, 3], P[0, 7], gc);
            BC[4] = RepulsiveBinaryThreshold(P[0, 2], P[0, 6], gc);
            BC[5] = RepulsiveBinaryThreshold(P[0, 1], P[0, 5], gc);
            BC[6] = RepulsiveBinaryThreshold(P[0, 0], P[0, 4], gc);

            int[] t = new int[7];
            for (int i = 0; i < 7; i++)
            {
                t[i] = Convert.ToInt32(Math.Pow(2, 6 - i));
            }

            int SUM = 0;
            for (int i = 0; i < 7; i++)
            {
                SUM = SUM + t[i] * BC[i];
            }

            return SUM;
        }

        /// <summary>
        /// Fixed sample block with centre 77, handy for checking the single-block methods by hand.
        /// In P order its neighbours are 58, 102, 128, 25, 69, 99, 112, 12.
        /// </summary>
        public int[,] CreateTrial3x3Patch()
        {
            int[,] X = {{25, 128, 102},
                            {69, 77, 58},
                            {99, 112, 12}};

            return X;
        }

        /// <summary>
        /// Returns 1 only when both pixels reach gc, and a tie counts as reaching it.
        /// </summary>
        public int AttractiveBinaryThreshold(int gi, int gj, int gc)
        {
            if (gi >= gc && gj >= gc)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Mirror of AttractiveBinaryThreshold: returns 1 only when neither pixel exceeds gc.
        /// </summary>
        public int RepulsiveBinaryThreshold(int gi, int gj, int gc)
        {
            if (gi <= gc && gj <= gc)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// The nine values are flattened and passed to mMatrix.MedianOfVector, whose result
        /// Convert.ToInt32 rounds to an integer.
        /// </summary>
        public int LocalMedianOf3x3Patch(int[,] X)
        {
            mMatrix Obj_Matrix = new mMatrix();
            int[] X_v = Obj_Matrix.ConvertMatrixToVector(X);

            return Convert.ToInt32(Obj_Matrix.MedianOfVector(X_v));
        }

        /// <summary>
        /// Rounded mean of all entries; Convert.ToInt32 rounds halves to even, so 76.5 gives 76.
        /// For the trial patch 682/9 = 75.78 gives 76, below the centre 77, so bit 4 of both ARCS
        /// codes is 0. An empty matrix gives NaN, which Convert.ToInt32 rejects with
        /// OverflowException.
        /// </summary>
        public int AverageLocalGrayLevel(int[,] X)
        {
            int SUM = 0;
            foreach (int element in X)
            {
                SUM = SUM + element;
            }
            return Convert.ToInt32(Convert.ToDouble(SUM) / ((double)X.GetLength(0) * (double)X.GetLength(1)));
        }

        /// <summary>
        /// Same arithmetic as AverageLocalGrayLevel applied to the whole image, so within one image
        /// every pixel gets the same value.
        /// </summary>
        public int AverageGlobalGrayLevel(int[,] X)
        {
            int SUM = 0;
            foreach (int element in X)
            {
                SUM = SUM + element;
            }
            return Convert.ToInt32(Convert.ToDouble(SUM) / ((double)X.GetLength(0) * (double)X.GetLength(1)));
        }

        /// <summary>
        /// Returns 1 when gi &gt;= gj; callers pass the reference value first and the centre
        /// second.
        /// </summary>
        public int HeavisideStepFunction(int gi, int gj)
        {
            if (gi >= gj)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Upper ternary code: a neighbour at least 5 above the centre becomes 1, any other becomes
        /// 0, weighted 2^(7-i) with the right neighbour as the top bit. Example: centre 100, right
        /// 110, top-right 120, others 100 give 11000000 = 192 with one transition, which is kept.
        /// The trial patch gives 01100110 with four transitions, so the result is -1.
        /// </summary>
        public int LocalTernaryPattern_Upper_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];
            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int center = X[1, 1];

            // tt is the tolerance: a difference of exactly 5 already sets the bit.
            int tt = 5;
            int[,] s = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                if (P[0, i] >= center + tt)
                {
                    s[0, i] = 1;
                }
                else
                {
                    if (Math.Abs(P[0, i] - center) < tt || P[0, i] <= (center + tt))
                    {
                        s[0, i] = 0;
                    }
                }
            }

            double SUM_up = 0;

            for (int i = 0; i < 8; i++)
            {
                double A = Convert.ToDouble(7 - i);
                double B = s[0, i];

                SUM_up = SUM_up + B * Math.Pow(2, A);
            }

            // Counts changes between P[i-1] and P[i] for i = 1..7. Three or more turn the code
            // into -1, which matches no Allowed entry, so such pixels go uncounted in the image
            // histograms.
            int transitions = 0;
            for (int i = 1; i < 8; i++)
            {
                if (s[0, i] != s[0, i - 1])
                {
                    transitions = transitions + 1;
                }
            }

            if (transitions >= 3)
            {
                SUM_up = (-1);
            }

            // The code lies in -1..255, which always fits Int16.
            return Convert.ToInt16(SUM_up);
        }

        /// <summary>
        /// Lower ternary code: a neighbour at least 5 below the centre becomes 1. Example: centre
        /// 100 with only the bottom neighbour at 90 gives 00000010 = 2 with two transitions, which
        /// is kept.
        /// </summary>
        public int LocalTernaryPattern_Lower_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];
            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int center = X[1, 1];

            int tt = 5;
            int[,] s = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                if (P[0, i] <= center - tt)
                {
                    s[0, i] = 1;
                }
                else
                {
                    if (Math.Abs(P[0, i] - center) < tt || P[0, i] >= (center + tt))
                    {
                        s[0, i] = 0;
                    }
                }
            }

            double SUM_lo = 0;

            for (int i = 0; i < 8; i++)
            {
                double A = Convert.ToDouble(7 - i);
                double B = s[0, i];

                SUM_lo = SUM_lo + B * Math.Pow(2, A);
            }

            int transitions = 0;
            for (int i = 1; i < 8; i++)
            {
                if (s[0, i] != s[0, i - 1])
                {
                    transitions = transitions + 1;
                }
            }

            if (transitions >= 3)
            {
                SUM_lo = (-1);
            }

            return Convert.ToInt16(SUM_lo);
        }

        /// <summary>
        /// Joins the 58 upper columns and then the 58 lower columns into one 1x116 row; each half
        /// reads and converts the bitmap on its own.
        /// </summary>
        public double[,] LocalTernaryPatternImage(System.Drawing.Bitmap InputImage)
        {
            double[,] Upper = LocalTernaryPattern_Upper_Image(InputImage);
            double[,] Lower = LocalTernaryPattern_Lower_Image(InputImage);

            mMatrix Matrix_Obj = new mMatrix();
            return Matrix_Obj.Append_Two_Matrix_Xaxis(Upper, Lower);
        }

        /// <summary>
        /// Counts each pixel's upper code only if it appears in Allowed, then divides by the pixel
        /// count. Codes outside the list, -1 included, are dropped, so the 58 fractions sum to at
        /// most 1.
        /// </summary>
        public double[,] LocalTernaryPattern_Upper_Image(System.Drawing.Bitmap InputImage)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    LocalPatternDecimal[i, j] = LocalTernaryPattern_Upper_1Block(Xpx);
                }
            }


            // The 58 entries match the CheckAllowed width and the loop bound. The lower and binary
            // variants use the same list, and ExtractData_Color_LTP assumes 58 columns per half,
            // so a change must keep all of them in step.
            int[] Allowed = { 0, 1, 2, 3, 4, 6, 7, 8, 12, 14, 15, 16, 24, 28, 30, 31, 32, 48, 56, 60, 62, 63, 64, 96, 112, 120, 124, 126, 127, 128, 129, 131, 135, 143, 159, 191, 192, 193, 195, 199, 207, 223, 224, 225, 227, 231, 239, 240, 241, 243, 247, 248, 249, 251, 252, 253, 254, 255 };
            int[,] CheckAllowed = new int[1, 58];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal[i, j];
                    for (int k = 0; k < 58; k++)
                    {
                        if (element == Allowed[k])
                        {
                            CheckAllowed[0, k] = CheckAllowed[0, k] + 1;
                        }
                    }

                }
            }

            double[,] PatternFeatures = new double[1, 58];
            for (int k = 0; k < 58; k++)
            {
                // The fraction of all pixels, not only counted ones, that carry code Allowed[k].
                PatternFeatures[0, k] = (Convert.ToDouble(CheckAllowed[0, k])) / ((double)(RowSize) * (double)(ColSize));
            }

            return PatternFeatures;
        }

        /// <summary>
        /// Same counting and normalization as LocalTernaryPattern_Upper_Image, applied to the lower
        /// ternary code.
        /// </summary>
        public double[,] LocalTernaryPattern_Lower_Image(System.Drawing.Bitmap InputImage)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    LocalPatternDecimal[i, j] = LocalTernaryPattern_Lower_1Block(Xpx);
                }
            }


            int[] Allowed = { 0, 1, 2, 3, 4, 6, 7, 8, 12, 14, 15, 16, 24, 28, 30, 31, 32, 48, 56, 60, 62, 63, 64, 96, 112, 120, 124, 126, 127, 128, 129, 131, 135, 143, 159, 191, 192, 193, 195, 199, 207, 223, 224, 225, 227, 231, 239, 240, 241, 243, 247, 248, 249, 251, 252, 253, 254, 255 };
            int[,] CheckAllowed = new int[1, 58];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal[i, j];
                    for (int k = 0; k < 58; k++)
                    {
                        if (element == Allowed[k])
                        {
                            CheckAllowed[0, k] = CheckAllowed[0, k] + 1;
                        }
                    }

                }
            }

            double[,] PatternFeatures = new double[1, 58];
            for (int k = 0; k < 58; k++)
            {
                PatternFeatures[0, k] = (Convert.ToDouble(CheckAllowed[0, k])) / ((double)(RowSize) * (double)(ColSize));
            }

            return PatternFeatures;
        }

        /// <summary>
        /// Binary code: a neighbour at least equal to the centre becomes 1, weighted 2^(7-i) from
        /// the right neighbour, with the same -1 rule for three or more transitions. All neighbours
        /// at least the centre give 255 with no transitions; the trial patch gives -1.
        /// </summary>
        public int LocalBinaryPattern_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];
            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int center = X[1, 1];

            int[,] s = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                if (P[0, i] >= center)
                {
                    s[0, i] = 1;
                }
            }

            double SUM = 0;

            for (int i = 0; i < 8; i++)
            {
                double A = Convert.ToDouble(7 - i);
                double B = s[0, i];

                SUM = SUM + B * Math.Pow(2, A);
            }

            int transitions = 0;
            for (int i = 1; i < 8; i++)
            {
                if (s[0, i] != s[0, i - 1])
                {
                    transitions = transitions + 1;
                }
            }
            if (transitions >= 3)
            {
                SUM = (-1);
            }

            return Convert.ToInt16(SUM);
        }

        /// <summary>
        /// Normalized 58-bin histogram of the binary codes, built the same way as the ternary image
        /// methods.
        /// </summary>
        public double[,] LocalBinaryPatternImage(System.Drawing.Bitmap InputImage)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    LocalPatternDecimal[i, j] = LocalBinaryPattern_1Block(Xpx);
                }
            }


            int[] Allowed = { 0, 1, 2, 3, 4, 6, 7, 8, 12, 14, 15, 16, 24, 28, 30, 31, 32, 48, 56, 60, 62, 63, 64, 96, 112, 120, 124, 126, 127, 128, 129, 131, 135, 143, 159, 191, 192, 193, 195, 199, 207, 223, 224, 225, 227, 231, 239, 240, 241, 243, 247, 248, 249, 251, 252, 253, 254, 255 };
            int[,] CheckAllowed = new int[1, 58];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal[i, j];
                    for (int k = 0; k < 58; k++)
                    {
                        if (element == Allowed[k])
                        {
                            CheckAllowed[0, k] = CheckAllowed[0, k] + 1;
                        }
                    }

                }
            }

            double[,] PatternFeatures = new double[1, 58];
            for (int k = 0; k < 58; k++)
            {
                PatternFeatures[0, k] = (Convert.ToDouble(CheckAllowed[0, k])) / ((double)(RowSize) * (double)(ColSize));
            }

            return PatternFeatures;
        }

        /// <summary>
        /// Here P starts at the left neighbour and runs left, bottom-left, bottom, bottom-right,
        /// right, top-right, top, top-left. The result is an 8-bit code minus 1.
        /// </summary>
        public int BGC_1_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];

            P[0, 0] = X[1, 0];
            P[0, 1] = X[2, 0];
            P[0, 2] = X[2, 1];
            P[0, 3] = X[2, 2];
            P[0, 4] = X[1, 2];
            P[0, 5] = X[0, 2];
            P[0, 6] = X[0, 1];
            P[0, 7] = X[0, 0];

            // Fills HighOrder as [0,7,6,5,4,3,2,1], since entry 7-(i-1) gets i mod 8.
            int[,] HighOrder = new int[1, 8];
            for (int i = 1; i <= 8; i++)
            {
                int Rem = 0;
                Math.DivRem(i, 8, out Rem);
                HighOrder[0, 7 - (i - 1)] = Rem;
            }

            // Bit i is P[7-i] - P[HighOrder[i]] >= 0, i.e. P7-P0, P6-P7, ..., P0-P1, each
            // neighbour against the next one round the ring. These eight differences sum to 0, so
            // at least one is non-negative and SUM is at least 1. All eight bits are set only when
            // every neighbour is equal.
            int[,] X_order = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                if (P[0, 7 - i] - P[0, HighOrder[0, i]] >= 0)
                {
                    X_order[0, i] = 1;
                }
                else
                {
                    X_order[0, i] = 0;
                }
            }

            double SUM = 0;
            for (int i = 0; i < 8; i++)
            {
                double A = Convert.ToDouble(i);
                double B = X_order[0, i];

                SUM = SUM + B * Math.Pow(2, A);
            }

            // Subtracting 1 maps SUM in 1..255 to 0..254, the bins of BGC_Histogram.
            return Convert.ToInt16(SUM) - 1;
        }

        /// <summary>
        /// Builds two 4-bit sums from even and odd neighbour positions and combines them as 15*B1 +
        /// B2 - 16. HighOrder1 becomes [0,6,4,2] and HighOrder2 [1,7,5,3]. Example: SUM_1 = 5 and
        /// SUM_2 = 3 give 75 + 3 - 16 = 62.
        /// </summary>
        public int BGC_2_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];

            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int[,] HighOrder1 = new int[1, 4];
            for (int i = 1; i <= 4; i++)
            {
                int Rem = 0;
                Math.DivRem(2 * i, 8, out Rem);
                HighOrder1[0, 3 - (i - 1)] = Rem;
            }

            int[,] HighOrder2 = new int[1, 4];
            for (int i = 1; i <= 4; i++)
            {
                int Rem = 0;
                Math.DivRem(2 * i + 1, 8, out Rem);
                HighOrder2[0, 3 - (i - 1)] = Rem;
            }

            int[,] X_order_1 = new int[1, 4];
            for (int i = 0; i < 4; i++)
            {
                if (P[0, 2 * i] - P[0, HighOrder1[0, i]] >= 0)
                {
                    X_order_1[0, i] = 1;
                }
                else
                {
                    X_order_1[0, i] = 0;
                }
            }

            double SUM_1 = 0;
            for (int i = 0; i < 4; i++)
            {
                double A = Convert.ToDouble(i);
                double B = X_order_1[0, i];

                SUM_1 = SUM_1 + B * Math.Pow(2, A);
            }

            int B1 = 15 * Convert.ToInt16(SUM_1);

            int[,] X_order_2 = new int[1, 4];
            for (int i = 0; i < 4; i++)
            {
                if (P[0, 2 * i + 1] - P[0, HighOrder2[0, i]] >= 0)
                {
                    X_order_2[0, i] = 1;
                }
                else
                {
                    X_order_2[0, i] = 0;
                }
            }

            double SUM_2 = 0;
            for (int i = 0; i < 4; i++)
            {
                double A = Convert.ToDouble(i);
                double B = X_order_2[0, i];

                SUM_2 = SUM_2 + B * Math.Pow(2, A);
            }

            int B2 = Convert.ToInt16(SUM_2);

            return B1 + B2 - 16;
        }

        /// <summary>
        /// HighOrder becomes [5,2,7,4,1,6,3,0] and LowOrder [0,5,2,7,4,1,6,3]. Bit i compares
        /// P[HighOrder[i]] with P[LowOrder[i]], walking the ring 0,5,2,7,4,1,6,3,0 between
        /// neighbours three positions apart. The differences again sum to 0, so the result stays in
        /// 0..254 as in BGC_1_1Block.
        /// </summary>
        public int BGC_3_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];

            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int[,] HighOrder = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                int Rem = 0;
                Math.DivRem(3 * i, 8, out Rem);
                HighOrder[0, 7 - i] = Rem;
            }

            int[,] LowOrder = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                int Rem = 0;
                Math.DivRem(3 * (i + 1), 8, out Rem);
                LowOrder[0, 7 - i] = Rem;
            }

            int[,] X_order = new int[1, 8];
            for (int i = 0; i < 8; i++)
            {
                if (P[0, HighOrder[0, i]] - P[0, LowOrder[0, i]] >= 0)
                {
                    X_order[0, i] = 1;
                }
                else
                {
                    X_order[0, i] = 0;
                }
            }

            double SUM = 0;
            for (int i = 0; i < 8; i++)
            {
                double A = Convert.ToDouble(i);
                double B = X_order[0, i];

                SUM = SUM + B * Math.Pow(2, A);
            }

            return Convert.ToInt16(SUM) - 1;
        }

        /// <summary>
        /// CaseUsed must be exactly "BGC_1", "BGC_2" or "BGC_3". Any other string leaves every code
        /// at 0, so the whole histogram mass falls in bin 0. The result is a normalized 1x255 row.
        /// </summary>
        public double[,] BGC_Histogram(System.Drawing.Bitmap InputImage, string CaseUsed)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    if (CaseUsed == "BGC_1")
                    {
                        LocalPatternDecimal[i, j] = BGC_1_1Block(Xpx);
                    }

                    if (CaseUsed == "BGC_2")
                    {
                        LocalPatternDecimal[i, j] = BGC_2_1Block(Xpx);
                    }

                    if (CaseUsed == "BGC_3")
                    {
                        LocalPatternDecimal[i, j] = BGC_3_1Block(Xpx);
                    }
                }
            }


            int NoOfBlocks = 255;
            int[,] Hist = new int[1, NoOfBlocks];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal[i, j];
                    // The code is used directly as the bin index, so a code outside 0..254 throws
                    // IndexOutOfRangeException.
                    Hist[0, element] = Hist[0, element] + 1;
                }
            }

            double[,] Hist_f = new double[1, NoOfBlocks];
            for (int i = 0; i < NoOfBlocks; i++)
            {
                // Divides by the total pixel count, so in-range codes give fractions that sum to
                // 1.
                Hist_f[0, i] = (Convert.ToDouble(Hist[0, i])) / ((double)(RowSize) * (double)(ColSize));
            }


            return Hist_f;
        }

        /// <summary>
        /// Centre-symmetric code: compares each of the first four neighbours with its opposite and
        /// sets bit i when the difference exceeds 3, with weights 1, 2, 4 and 8. Trial patch:
        /// 58-69, 102-99 = 3 (not above 3), 128-112 and 25-12 give 4 + 8 = 12.
        /// </summary>
        public int CS_LocalBinaryPattern_1Block(int[,] X)
        {
            int[,] P = new int[1, 8];
            P[0, 0] = X[1, 2];
            P[0, 1] = X[0, 2];
            P[0, 2] = X[0, 1];
            P[0, 3] = X[0, 0];
            P[0, 4] = X[1, 0];
            P[0, 5] = X[2, 0];
            P[0, 6] = X[2, 1];
            P[0, 7] = X[2, 2];

            int SUM = 0;

            for (int i = 0; i < 4; i++)
            {
                int t = 0;
                int th = 3;
                if (P[0, i] - P[0, i + 4] > th)
                {
                    t = 1;
                }

                SUM = SUM + t * Convert.ToInt32(Math.Pow(2, i));
            }

            return SUM;
        }

        /// <summary>
        /// Every code lies in 0..15, so each pixel lands in one of the 16 bins and a non-empty
        /// image gives fractions summing to 1.
        /// </summary>
        public double[,] CS_LocalBinaryPatternImage(System.Drawing.Bitmap InputImage)
        {
            mImageProcessing Obj_ImPro = new mImageProcessing();

            System.Drawing.Bitmap GrayImage = Obj_ImPro.ConvertToGrayScale(InputImage);
            int[,] ImageMatrix = Obj_ImPro.ConvertGrayImageToMatrix(GrayImage);
            int[,] p_OuterPadded = Obj_ImPro.ZerosPatchMatrix(ImageMatrix, 1);



            int RowSize = ImageMatrix.GetLength(0);
            int ColSize = ImageMatrix.GetLength(1);
            int PadSize = 1;

            int[,] LocalPatternDecimal = new int[RowSize, ColSize];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int I = i + PadSize;
                    int J = j + PadSize;
                    int[,] Xpx = Obj_ImPro.ExtractKernelMatrix(p_OuterPadded, PadSize, I, J);

                    LocalPatternDecimal[i, j] = CS_LocalBinaryPattern_1Block(Xpx);
                }
            }


            int[] BlockList = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
            int[,] Count = new int[1, 16];

            for (int i = 0; i < RowSize; i++)
            {
                for (int j = 0; j < ColSize; j++)
                {
                    int element = LocalPatternDecimal[i, j];
                    for (int k = 0; k < 16; k++)
                    {
                        if (element == BlockList[k])
                        {
                            Count[0, k] = Count[0, k] + 1;
                        }
                    }
                }
            }

            double[,] LBP_Hist = new double[1, 16];
            for (int i = 0; i < 16; i++)
            {
                LBP_Hist[0, i] = Convert.ToDouble(Count[0, i]) / ((double)RowSize * (double)ColSize);
            }

            return LBP_Hist;
        }
    }
}
