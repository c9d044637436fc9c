using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ConsoleApp1
{
    class mImageProcessing
    {
        /// <summary>
        /// Matrix rows are image rows (height) and columns are image columns, as
        /// ConvertGrayImageToMatrix builds them. The padding value is the image mean as returned by
        /// mMatrix.
        /// </summary>
        public int[,] MeanPatchMatrix(int[,] Im_Mat, int S)
        {
            //Im_Mat = Input Image Matrix
            //S = The size of the window around perimeter of Im_Mat
            //for example suppose that S=1 and the input Image is 512*512, This function will produce
            //a new matrix the size of 514*514 with the closest mean values around perimeter.

            mMatrix mm = new mMatrix();
            int M = Im_Mat.GetLength(0);
            int N = Im_Mat.GetLength(1);

            int w = M + S * 2;
            int h = N + S * 2;

            int[,] Patch_Mat = new int[w, h];
            int[] IM_VEC = mm.ConvertMatrixToVector(Im_Mat);
            int mean = mm.ComputeVectorMean(IM_VEC);

            for (int i = 0; i < w; i++)
            {
                for (int j = 0; j < h; j++)
                {
                    // Indices below S or beyond the last original row or column are padding.
                    // Everything else maps back by subtracting S.
                    if ((i < S) || (i > M + S - 1) || (j < S) || (j > N + S - 1)) //padding windows around perimeter
                    {
                        Patch_Mat[i, j] = mean;
                    }
                    else
                    {
                        Patch_Mat[i, j] = Im_Mat[i - S, j - S];
                    }
                }
            }


            return Patch_Mat;

        }

        /// <summary>
        /// Median filter with a (2S+1)-square window. Borders use mean padding, so the output keeps
        /// the input size.
        /// </summary>
        public Bitmap MedianFilterMeanPatch(Bitmap GrayImage, int S)
        {
            mMatrix mm = new mMatrix();
            int[,] Input_Image = ConvertGrayImageToMatrix(GrayImage);

            int M = Input_Image.GetLength(0);
            int N = Input_Image.GetLength(1);



            int[,] Input_Image_EXT = MeanPatchMatrix(Input_Image, S);
            int[,] Median_Filtered_Mean_Patched = new int[M, N];
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    // This shifts an unpadded pixel to its centre in the padded matrix. With S=1,
                    // pixel (0,0) is centred at (1,1), and its window covers padded rows and
                    // columns 0..2.
                    int I = i + S;
                    int J = j + S;
                    int[,] Kernel = ExtractKernelMatrix(Input_Image_EXT, S, I, J);
                    int[] Kernel_VEC = mm.ConvertMatrixToVector(Kernel);
                    // The median of the 9 values of a 3x3 window is the fifth smallest.
                    Median_Filtered_Mean_Patched[i, j] = Convert.ToInt32(mm.MedianOfVector(Kernel_VEC));
                }
            }

            return ConvertGrayScaleMatrixToGrayImage(Median_Filtered_Mean_Patched);

        }

        public double[,] ZerosPatchMatrix(double[,] Im_Mat, int S)
        {
            //Im_Mat = Input Image Matrix
            //S = The size of the window around perimeter of Im_Mat
            //for example suppose that S=1 and the input Image is 512*512, This function will produce
            //a new matrix the size of 514*514 with zero values around perimeter.

            int M = Im_Mat.GetLength(0);
            int N = Im_Mat.GetLength(1);

            int w = M + S * 2;
            int h = N + S * 2;

            double[,] Patch_Mat = new double[w, h];
            double zero_val = 0;

            for (int i = 0; i < w; i++)
            {
                for (int j = 0; j < h; j++)
                {
                    if ((i < S) || (i > M + S - 1) || (j < S) || (j > N + S - 1)) //padding windows around perimeter
                    {
                        Patch_Mat[i, j] = zero_val;
                    }
                    else
                    {
                        Patch_Mat[i, j] = Im_Mat[i - S, j - S];
                    }
                }
            }


            return Patch_Mat;

        }

        public int[,] ZerosPatchMatrix(int[,] Im_Mat, int S)
        {
            //Im_Mat = Input Image Matrix
            //S = The size of the window around perimeter of Im_Mat
            //for example suppose that S=1 and the input Image is 512*512, This function will produce
            //a new matrix the size of 514*514 with zero values around perimeter.

            int M = Im_Mat.GetLength(0);
            int N = Im_Mat.GetLength(1);

            int w = M + S * 2;
            int h = N + S * 2;

            int[,] Patch_Mat = new int[w, h];
            int zero_val = 0;

            for (int i = 0; i < w; i++)
            {
                for (int j = 0; j < h; j++)
                {
                    if ((i < S) || (i > M + S - 1) || (j < S) || (j > N + S - 1)) //padding windows around perimeter
                    {
                        Patch_Mat[i, j] = zero_val;
                    }
                    else
                    {
                        Patch_Mat[i, j] = Im_Mat[i - S, j - S];
                    }
                }
            }


            return Patch_Mat;

        }

        /// <summary>
        /// Copies the (2S+1)x(2S+1) window centred at (Loc_h, Loc_w) in a padded matrix. The centre
        /// must be at least S away from every border, or indexing goes out of range.
        /// </summary>
        public int[,] ExtractKernelMatrix(int[,] Im_Mat_Pad, int S, int Loc_h, int Loc_w)
        {

            int KS = (2 * S + 1); //KERNEL SIZE
            int[,] Im_Mat_KS = new int[KS, KS];
            for (int i = Loc_h - S; i < Loc_h - S + KS; i++)
            {
                for (int j = Loc_w - S; j < Loc_w - S + KS; j++)
                {
                    // The offsets shift the window to start at [0,0]. For example, S=1 and centre
                    // (5,7) copy rows 4..6 and columns 6..8.
                    Im_Mat_KS[i - Loc_h + S, j - Loc_w + S] = Im_Mat_Pad[i, j];

                }
            }




            return Im_Mat_KS;

        }

        public double[,] ExtractKernelMatrix(double[,] Im_Mat_Pad, int S, int Loc_h, int Loc_w)
        {

            int KS = (2 * S + 1); //KERNEL SIZE
            double[,] Im_Mat_KS = new double[KS, KS];
            for (int i = Loc_h - S; i < Loc_h - S + KS; i++)
            {
                for (int j = Loc_w - S; j < Loc_w - S + KS; j++)
                {
                    Im_Mat_KS[i - Loc_h + S, j - Loc_w + S] = Im_Mat_Pad[i, j];

                }
            }




            return Im_Mat_KS;

        }

        /// <summary>
        /// Reverses the padding by dropping EdgeSize rows and columns from each side. For example,
        /// 514x514 with EdgeSize 1 gives 512x512. EdgeSize must be under half of each dimension.
        /// </summary>
        public int[,] RemoveEdge(int[,] L, int EdgeSize)
        {
            int m = L.GetLength(0);
            int n = L.GetLength(1);
            int[,] La = new int[m - 2 * EdgeSize, n - 2 * EdgeSize];
            for (int i = 0; i < m - 2 * EdgeSize; i++)
            {
                for (int j = 0; j < n - 2 * EdgeSize; j++)
                {
                    La[i, j] = L[i + EdgeSize, j + EdgeSize];
                }
            }
            return La;
        }

        /// <summary>
        /// Scores how well the thresholds in Th_Set split the grey levels, as between-class
        /// variance over within-class variance. Higher means better separation. Th_Set must be
        /// ascending and inside 0..255.
        /// </summary>
        public double EvaluateThresholdOtsuSegmentation(Bitmap ImageGray, int[] Th_Set) //number of thresholds = length of Th_Set and 
                                                                                        //should be sort in ascending order from 0 to L-1           
        {
            //Th_Set is ascending sorted from 0 to 255 
            int[,] IM_MAT = ConvertGrayImageToMatrix(ImageGray);
            int L = 255+1; //++ is because we need to cover the 255 itself
            int M = IM_MAT.GetLength(0); //height of image
            int N = IM_MAT.GetLength(1); //width of image
            int MN = M * N;


            // The histogram has L + 1 = 257 slots, indexed directly by the red-channel value
            // (0..255).
            int[] nCounts = new int[L + 1];

            for (int xRange = 0; xRange < M; xRange++)
            {
                for (int yRange = 0; yRange < N; yRange++)
                {
                    nCounts[IM_MAT[xRange, yRange]]++;
                }
            }

            double[] pixel_number = new double[L + 1];
            for (int i = 0; i < L+1; i++)
            {
                // This turns counts into probabilities that sum to 1 over all pixels.
                pixel_number[i] = Convert.ToDouble(nCounts[i]) / Convert.ToDouble(MN);
            }



            //for otsu thrsholding based on the formula we should have at least 1 of the values be not zero
            mMatrix mMatrix_Obj = new mMatrix();
            int LargestMatValue = mMatrix_Obj.FindMaxMatrix(IM_MAT);
            int I = 0;
            bool FoundNonZero = false;
            //now find the first non zero element
            while ((!FoundNonZero) && (I < L+1))
            {
                if (pixel_number[I] != 0)
                {
                    FoundNonZero = true;
                }
                else
                {
                    I++;
                }
            }



            // k thresholds split the range into k + 1 classes.
            int no_thres = Th_Set.Length + 1;

            //insert -1 and L-1(largest value of pixels) as minimum and maximum limits for Th_set, so the first class starts at 0. We need this for CFG calculation
            int[] Th_Set_Ext = new int[Th_Set.Length + 2];
            Th_Set_Ext[0] = -1;
            // The upper limit is the brightest pixel actually present, not 255.
            Th_Set_Ext[Th_Set_Ext.Length - 1] = LargestMatValue;

            for (int i = 0; i < Th_Set_Ext.Length; i++)
            {
                if ((i > 0) && (i < Th_Set_Ext.Length - 1))
                {
                    Th_Set_Ext[i] = Th_Set[i - 1];
                }
            }


            double[] P = new double[no_thres];

            for (int i = 0; i < no_thres; i++)
            {
                // Each class takes the values above its lower limit up to and including its upper
                // limit, so a value equal to a threshold falls in the lower class, as in
                // ImageBinarization. For example, Th_Set = {100} with a maximum of 200 gives the
                // classes 0..100 and 101..200.
                for (int j = Th_Set_Ext[i] + 1; j <= Th_Set_Ext[i + 1]; j++)
                {
                    P[i] += pixel_number[j]; //+1 means that we should start from the next element in array

                }
            }

            double[] mu = new double[no_thres];
            for (int i = 0; i < no_thres; i++)
            {
                for (int j = Th_Set_Ext[i] + 1; j <= Th_Set_Ext[i + 1]; j++)
                {
                    // If a class holds no pixels, P[i] is 0 and this gives NaN. A NaN coefficient
                    // never passes the "greater than" test in OtsuImageBinarization, so that
                    // threshold is skipped.
                    mu[i] += j * pixel_number[j] / P[i]; // be carefull about where  you are putting ( )
                }

            }

            double muT = 0;
            // The total mean runs up to and including LargestMatValue, the brightest level.
            for (int i = 0; i <= LargestMatValue; i++)
            {
                muT += i * pixel_number[i];
            }

            double[] sigmaB = new double[no_thres];
            for (int i = 0; i < no_thres; i++)
            {
                for (int j = Th_Set_Ext[i] + 1; j <= Th_Set_Ext[i + 1]; j++)
                {
                    sigmaB[i] += (j - mu[i]) * (j - mu[i]) * ((pixel_number[j]) / P[i]);

                }

            }

            double denominator_OtsuCoef_Class = 0;
            for (int i = 0; i < no_thres; i++)
            {
                denominator_OtsuCoef_Class += P[i] * sigmaB[i];
            }

            double numerator_OtsuCoef_Class = 0;
            for (int i = 0; i < no_thres; i++)
            {
                numerator_OtsuCoef_Class += P[i] * (mu[i] - muT) * (mu[i] - muT);
            }


            // If every class has zero spread, the denominator is 0 and the result is infinite or
            // NaN, not a finite score.
            double OtsuCoef_Class = numerator_OtsuCoef_Class / denominator_OtsuCoef_Class;   //class of Otsu coefficient


            return OtsuCoef_Class; //function return Otsu separability coefficient


        }

      



        /// <summary>
        /// Picks the single threshold with the best Otsu coefficient, binarizes at it, and makes
        /// the minority side white.
        /// </summary>
        public Bitmap OtsuImageBinarization(Bitmap ImageGray)
        {
            int[,] IM_MAT = ConvertGrayImageToMatrix(ImageGray);
            mMatrix mMatrix_Obj = new mMatrix();
            int LargestMatValue = mMatrix_Obj.FindMaxMatrix(IM_MAT);
            int SmallestMatValue = mMatrix_Obj.FindMinMatrix(IM_MAT);

            double Temp_OtsuVaiable = 0; 
            // This is kept when no candidate scores above 0. That includes images with only two
            // adjacent grey levels, where the loop below never runs.
            int Thresh = SmallestMatValue; //initial assignment to define a value
            double MaxValue = 0;

            //every threshold strictly between the lowest and the largest value is evaluated
            for (int Th = SmallestMatValue + 1; Th < LargestMatValue; Th++)
            {
                int[] Th_Vec = new int[] { Th };
                // Each candidate re-reads the whole bitmap, so the cost grows with the grey-level
                // range times the pixel count.
                Temp_OtsuVaiable = EvaluateThresholdOtsuSegmentation(ImageGray, Th_Vec);

                //keep the threshold with the highest Otsu coefficient
                if (Temp_OtsuVaiable > MaxValue)
                {
                    MaxValue = Temp_OtsuVaiable;
                    Thresh = Th;
                }
            }

            Bitmap OtsuthresholdImage = ImageBinarization(ImageGray, Thresh);
            int NumberOfBrightPixles = CountBrightPixelFromBinImage(OtsuthresholdImage);

            // If more than half the pixels are white, the image is inverted so the smaller region
            // comes out white.
            if (NumberOfBrightPixles > 0.5 * OtsuthresholdImage.Width * OtsuthresholdImage.Height)
            {
                Bitmap ReversedImage = ReverseImage(OtsuthresholdImage);
                OtsuthresholdImage.Dispose();
                OtsuthresholdImage = ReversedImage;
            }





            return OtsuthresholdImage;


        }

        /// <summary>
        /// Any red value above 0 counts as bright, so this also works on images that are not
        /// strictly 0/255.
        /// </summary>
        public int CountBrightPixelFromBinImage(Bitmap BinImage) //we assume that max value is 255 and lowes is zero
        {
            //Im_Mat = Input Image Matrix

            int[,] Im_Mat = ConvertGrayImageToMatrix(BinImage);
            int wh_counter = 0; //number of bright pixels
            int M = Im_Mat.GetLength(0);
            int N = Im_Mat.GetLength(1);


            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    if (Im_Mat[i, j] > 0)
                    {
                        wh_counter++;
                    }

                }
            }



            return wh_counter;

        }

        /// <summary>
        /// Pixels are made grey first, so colour input is accepted. Values strictly above T become
        /// 255, and values equal to T become 0. Alpha is kept as it was.
        /// </summary>
        public Bitmap ImageBinarization(Bitmap im, int T)
        {
            int w = im.Width;
            int h = im.Height;
            Bitmap grayScaleImage;

            grayScaleImage = ConvertToGrayScale(im);//	Grid system:
                                                     // width	top-left(0,0)------->(w,0)
                                                     // height v									
                                                     //			 (0,h)----->(w,h)	bottom-right

            Bitmap BinImage = new Bitmap(w, h);
            Color grayPixel, binaryPixel;
            int newValue;

            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {
                    grayPixel = grayScaleImage.GetPixel(x, y);

                    int A = grayPixel.A;
                    byte R = grayPixel.R;
                    byte G = grayPixel.G;
                    byte B = grayPixel.B;
                    if (R > T)
                    {
                        newValue = 255;
                    }
                    else
                    {
                        newValue = 0;
                    }
                    binaryPixel = Color.FromArgb(A, newValue, newValue, newValue);
                    BinImage.SetPixel(x, y, binaryPixel);
                }
            }
            grayScaleImage.Dispose();


            return BinImage;
        }

        /// <summary>
        /// Widths add and heights must match, as far as mMatrix allows. Alpha is kept.
        /// </summary>
        public Bitmap Append2Image_X_Axis(Bitmap LeftImage, Bitmap RightImage)
        {
            List<int[,]> LeftImMat = ConvertRgbImageToMatrices(LeftImage);
            int[,] LeftRedImMat = LeftImMat[0];
            int[,] LeftGreenImMat = LeftImMat[1];
            int[,] LeftBlueImMat = LeftImMat[2];
            int[,] LeftAlphaImMat = LeftImMat[3];

            List<int[,]> RightImMat = ConvertRgbImageToMatrices(RightImage);
            int[,] RightRedImMat = RightImMat[0];
            int[,] RightGreenImMat = RightImMat[1];
            int[,] RightBlueImMat = RightImMat[2];
            int[,] RightAlphaImMat = RightImMat[3];

            mMatrix mMatrix_Obj = new mMatrix();
            int[,] RedImMat = mMatrix_Obj.Append_Two_Matrix_Xaxis(LeftRedImMat, RightRedImMat);
            int[,] GreenImMat = mMatrix_Obj.Append_Two_Matrix_Xaxis(LeftGreenImMat, RightGreenImMat);
            int[,] BlueImMat = mMatrix_Obj.Append_Two_Matrix_Xaxis(LeftBlueImMat, RightBlueImMat);
            int[,] AlphaImMat = mMatrix_Obj.Append_Two_Matrix_Xaxis(LeftAlphaImMat, RightAlphaImMat);

            List<int[,]> Append2ImageList = new List<int[,]>();
            Append2ImageList.Add(RedImMat);
            Append2ImageList.Add(GreenImMat);
            Append2ImageList.Add(BlueImMat);
            Append2ImageList.Add(AlphaImMat);

            Bitmap Appended2Image = ConvertRgbMatricesToImage(Append2ImageList);
            return Appended2Image;


        }





        /// <summary>
        /// Heights add and widths must match, as far as mMatrix allows. Alpha is kept.
        /// </summary>
        public Bitmap Append2Image_Y_Axis(Bitmap TopImage, Bitmap DownImage)
        {
            List<int[,]> TopImMat = ConvertRgbImageToMatrices(TopImage);
            int[,] TopRedImMat = TopImMat[0];
            int[,] TopGreenImMat = TopImMat[1];
            int[,] TopBlueImMat = TopImMat[2];
            int[,] TopAlphaImMat = TopImMat[3];

            List<int[,]> DownImMat = ConvertRgbImageToMatrices(DownImage);
            int[,] DownRedImMat = DownImMat[0];
            int[,] DownGreenImMat = DownImMat[1];
            int[,] DownBlueImMat = DownImMat[2];
            int[,] DownAlphaImMat = DownImMat[3];

            mMatrix mMatrix_Obj = new mMatrix();
            int[,] RedImMat = mMatrix_Obj.Append_Two_Matrix_Yaxis(TopRedImMat, DownRedImMat);
            int[,] GreenImMat = mMatrix_Obj.Append_Two_Matrix_Yaxis(TopGreenImMat, DownGreenImMat);
            int[,] BlueImMat = mMatrix_Obj.Append_Two_Matrix_Yaxis(TopBlueImMat, DownBlueImMat);
            int[,] AlphaImMat = mMatrix_Obj.Append_Two_Matrix_Yaxis(TopAlphaImMat, DownAlphaImMat);

            List<int[,]> Append2ImageList = new List<int[,]>();
            Append2ImageList.Add(RedImMat);
            Append2ImageList.Add(GreenImMat);
            Append2ImageList.Add(BlueImMat);
            Append2ImageList.Add(AlphaImMat);

            Bitmap Appended2Image = ConvertRgbMatricesToImage(Append2ImageList);
            return Appended2Image;


        }

        /// <summary>
        /// The list order must be red, green, blue, alpha, each [row, column].
        /// </summary>
        public Bitmap ConvertRgbMatricesToImage(List<int[,]> RgbImMat)
        {
            int[,] RedImMat = RgbImMat[0];
            int[,] GreenImMat = RgbImMat[1];
            int[,] BlueImMat = RgbImMat[2];
            int[,] AlphaImMat = RgbImMat[3];

            int M = RedImMat.GetLength(0);
            int N = RedImMat.GetLength(1);
            Bitmap RgbImage = new Bitmap(N, M); //N must be width and M must be height; if you mix them up there will be error

            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    RgbImage.SetPixel(j, i, Color.FromArgb(AlphaImMat[i, j], RedImMat[i, j], GreenImMat[i, j], BlueImMat[i, j]));
                }
            }

            return RgbImage;

        }

        /// <summary>
        /// Returns four [height, width] planes in red, green, blue, alpha order. Each plane
        /// re-reads every pixel.
        /// </summary>
        public List<int[,]> ConvertRgbImageToMatrices(Bitmap ImageX)
        {
            int ImHeight = ImageX.Height;
            int ImWidth = ImageX.Width;
            Color PixelsRgbValue;//RGB value of the current pixel
            int[,] RedImMat = new int[ImHeight, ImWidth];
            for (int i = 0; i < ImHeight; i++)
            {
                for (int j = 0; j < ImWidth; j++)
                {
                    PixelsRgbValue = ImageX.GetPixel(j, i);
                    //NOTE IN DRAWING LIBRARY BITMAPS (IMAGES) ARE ORGANIZED AS GETPIXEL(width,height)---> reshape matrix before appending

                    RedImMat[i, j] = PixelsRgbValue.R;
                }
            }

            int[,] GreenImMat = new int[ImHeight, ImWidth];
            for (int i = 0; i < ImHeight; i++)
            {
                for (int j = 0; j < ImWidth; j++)
                {
                    PixelsRgbValue = ImageX.GetPixel(j, i);
                    //NOTE IN DRAWING LIBRARY BITMAPS (IMAGES) ARE ORGANIZED AS GETPIXEL(width,height)---> reshape matrix before appending
                    GreenImMat[i, j] = PixelsRgbValue.G;
                }
            }

            int[,] BlueImMat = new int[ImHeight, ImWidth];
            for (int i = 0; i < ImHeight; i++)
            {
                for (int j = 0; j < ImWidth; j++)
                {
                    PixelsRgbValue = ImageX.GetPixel(j, i);
                    //NOTE IN DRAWING LIBRARY BITMAPS (IMAGES) ARE ORGANIZED AS GETPIXEL(width,height)---> reshape matrix before appending
                    BlueImMat[i, j] = PixelsRgbValue.B;
                }
            }


            int[,] AlphaImMat = new int[ImHeight, ImWidth];
            for (int i = 0; i < ImHeight; i++)
            {
                for (int j = 0; j < ImWidth; j++)
                {
                    PixelsRgbValue = ImageX.GetPixel(j, i);
                    //NOTE IN DRAWING LIBRARY BITMAPS (IMAGES) ARE ORGANIZED AS GETPIXEL(width,height)---> reshape matrix before appending
                    AlphaImMat[i, j] = PixelsRgbValue.A;
                }
            }

            List<int[,]> WinRGB = new List<int[,]> { RedImMat, GreenImMat, BlueImMat, AlphaImMat };



            return WinRGB;
        }

        /// <summary>
        /// Only the red channel is read, which gives the grey level only if R = G = B. The result
        /// is [height, width].
        /// </summary>
        public int[,] ConvertGrayImageToMatrix(Bitmap GrayImage)
        {
            int ImHeight = GrayImage.Height;
            int ImWidth = GrayImage.Width;
            Color PixelsRgbValue;//RGB value of the current pixel
            int[,] GrayImMat = new int[ImHeight, ImWidth];
            for (int i = 0; i < ImHeight; i++)
            {
                for (int j = 0; j < ImWidth; j++)
                {
                    PixelsRgbValue = GrayImage.GetPixel(j, i);
                    //NOTE IN DRAWING LIBRARY BITMAPS (IMAGES) ARE ORGANIZED AS GETPIXEL(width,height)---> reshape matrix before processing
                    GrayImMat[i, j] = PixelsRgbValue.R;
                }
            }


            return GrayImMat;
        }

        public Bitmap ConvertGrayScaleMatrixToGrayImage(int[,] Gray_Scale_Matrix)
        {
            mMatrix Matrix_Obj = new mMatrix();
            // After the transpose the first index is x, which matches SetPixel(x, y) and new
            // Bitmap(width, height) below.
            Gray_Scale_Matrix = Matrix_Obj.TransposeMatrix(Gray_Scale_Matrix);// this is because getting or adding gray scale  image from or to matix requred image object and matrix objects 
                                                                           //be transposed before getting pixel(matrix_obj(width,height)) and setpixel (image_obj(width,height))

            int M = Gray_Scale_Matrix.GetLength(0);
            int N = Gray_Scale_Matrix.GetLength(1);
            Bitmap GrayImage = new Bitmap(M, N);
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    GrayImage.SetPixel(i, j, Color.FromArgb(255, Gray_Scale_Matrix[i, j], Gray_Scale_Matrix[i, j], Gray_Scale_Matrix[i, j]));
                }
            }
            return GrayImage;
        }

        public Bitmap ConvertToGrayScale(Bitmap InputIm)
        {
            int w = InputIm.Width;
            int h = InputIm.Height;
            Bitmap grayScale = new Bitmap(w, h);

            Color pixelColor;

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {

                    pixelColor = InputIm.GetPixel(x, y);

                    int A = pixelColor.A;
                    int R = pixelColor.R;
                    int G = pixelColor.G;
                    int B = pixelColor.B;
                    // The weights sum to 0.9999, so white (255) gives 254.97, which rounds back to
                    // 255. The values stay in 0..255.
                    int avg = Convert.ToInt16(0.2989 * R + 0.587 * G + 0.114 * B);


                    // Alpha is kept. Only the colour channels become grey.
                    grayScale.SetPixel(x, y, Color.FromArgb(A, avg, avg, avg));

                }
            }

            return grayScale;
        }

        public Bitmap ReverseImage(Bitmap InputIm)
        {
            int w = InputIm.Width;
            int h = InputIm.Height;
            Bitmap ReversedImage = new Bitmap(w, h);
            int revR, revG, revB;

            Color pixelColor;

            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {

                    pixelColor = InputIm.GetPixel(x, y);

                    int A = pixelColor.A;
                    byte R = pixelColor.R;
                    byte G = pixelColor.G;
                    byte B = pixelColor.B;

                    // Each channel is mirrored around 255 and alpha is kept. Applying this twice
                    // gives back the original colours.
                    revR = 255 - R;
                    revG = 255 - G;
                    revB = 255 - B;
                    
                    ReversedImage.SetPixel(x, y, Color.FromArgb(A, revR, revG, revB));

                }
            }

            return ReversedImage;
        }
        public Bitmap DrawEllipse(Bitmap Map, int x, int y, int w, int h, bool Filled,
                                    Color DrawColor, int LineWidth, Color FillColor)
        {
            // Drawing goes onto a clone, so the caller's bitmap is left unchanged. The caller owns
            // the returned copy.
            Bitmap myMap = (Bitmap)Map.Clone();
            using (Graphics gfx = Graphics.FromImage(myMap))
            using (Pen pen = new Pen(DrawColor, LineWidth))
            {
                Rectangle Rect = new Rectangle(x, y, w, h);
                // The outline is drawn before the fill, so a fill covers the inner half of the pen
                // stroke.
                gfx.DrawEllipse(pen, Rect);
                if (Filled)
                {
                    SolidBrush brsh = new SolidBrush(FillColor);
                    gfx.FillEllipse(brsh, Rect);
                    brsh.Dispose();
                }
            }
            return myMap;
        }

        public Bitmap DrawCircle(Bitmap Map, int centerX, int centerY, int radius, bool Filled,
                                    Color DrawColor, int LineWidth, Color FillColor)
        {
            Bitmap myMap = (Bitmap)Map.Clone();
            using (Graphics gfx = Graphics.FromImage(myMap))
            using (Pen pen = new Pen(DrawColor, LineWidth))
            {
                // The bounding square has side 2*radius and starts radius to the left of and above
                // the centre. For example, centre (50,50) with radius 10 gives the square
                // (40,40,20,20).
                Rectangle Rect = new Rectangle(centerX - radius, centerY - radius, radius + radius, radius + radius);
                gfx.DrawEllipse(pen, Rect);
                if (Filled)
                {
                    SolidBrush brsh = new SolidBrush(FillColor);
                    gfx.FillEllipse(brsh, Rect);
                    brsh.Dispose();
                }
            }
            return myMap;
        }

        public Bitmap DrawFilledRectangleOntoImage(Bitmap image, int x, int y, int width, int height)
        {
            // This works on a copy, so the input bitmap is not modified.
            Bitmap myMap = (Bitmap)image.Clone();
            using (Graphics g = Graphics.FromImage(myMap))
            {

                Pen whitePen = new Pen(Color.White, 1);
                Rectangle Rect = new Rectangle(x, y, width, height);

                //Remember order of width for image is (x,y,w,h) and order of width for rectangle is (x,y,w,h) 
                //that is the same you dont need to change the order for drawing rectangle on an image
                g.DrawRectangle(whitePen, Rect);

                SolidBrush brsh = new SolidBrush(Color.White);
                // The white fill goes over the white outline, giving a solid white block of width
                // x height.
                g.FillRectangle(brsh, Rect);
                brsh.Dispose();
                whitePen.Dispose();

            }
            return myMap;
        }


        public Bitmap DrawRectangleOntoImage(Bitmap image, int x, int y, int width, int height)
        {
            // This works on a copy, so the input bitmap is not modified. Only a 1-pixel red
            // outline is drawn.
            Bitmap myMap = (Bitmap)image.Clone();
            using (Graphics g = Graphics.FromImage(myMap))
            {

                Pen redPen = new Pen(Color.Red, 1);
                Rectangle Rect = new Rectangle(x, y, width, height);

                //Remember order of width for image is (x,y,w,h) and order of width for rectangle is (x,y,w,h) 
                //that is the same you dont need to change the order for drawing rectangle on an image
                g.DrawRectangle(redPen, Rect);
                redPen.Dispose();


            }
            return myMap;
        }




    }
}
