using System;
using System.Globalization;
using System.IO;

namespace ConsoleApp1
{
    /// <summary>
    /// Matrix helpers for the image and texture code. Matrices are [row, column], as
    /// mImageProcessing builds them from images.
    /// </summary>
    class mMatrix
    {
        public double[,] CreatZerosMatrix(int M, int N)
        {
            return new double[M, N];
        }

        public double[,] ConvertIntToDouble(int[,] X)
        {
            int M = X.GetLength(0);
            int N = X.GetLength(1);
            double[,] Y = new double[M, N];
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    Y[i, j] = Convert.ToDouble(X[i, j]);
                }
            }
            return Y;
        }

        public int[,] ConvertDoubleToInt(double[,] X)
        {
            int M = X.GetLength(0);
            int N = X.GetLength(1);
            int[,] Y = new int[M, N];
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    Y[i, j] = Convert.ToInt32(X[i, j]);
                }
            }
            return Y;
        }

        /// <summary>
        /// Sum of the products of matching elements; both matrices have the same shape.
        /// </summary>
        public double DotProduct2Matrix(double[,] A, double[,] B)
        {
            double SUM = 0;
            for (int i = 0; i < A.GetLength(0); i++)
            {
                for (int j = 0; j < A.GetLength(1); j++)
                {
                    SUM = SUM + A[i, j] * B[i, j];
                }
            }
            return SUM;
        }

        /// <summary>
        /// All elements, row by row.
        /// </summary>
        public int[] ConvertMatrixToVector(int[,] X)
        {
            int M = X.GetLength(0);
            int N = X.GetLength(1);
            int[] V = new int[M * N];
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    V[i * N + j] = X[i, j];
                }
            }
            return V;
        }

        /// <summary>
        /// The mean rounded by Convert.ToInt32, as AverageLocalGrayLevel does.
        /// </summary>
        public int ComputeVectorMean(int[] V)
        {
            double SUM = 0;
            for (int i = 0; i < V.Length; i++)
            {
                SUM = SUM + V[i];
            }
            return Convert.ToInt32(SUM / V.Length);
        }

        /// <summary>
        /// The middle value of the sorted values, or the mean of the two middle ones for an even
        /// count. The sort works on a copy, so the caller's array is left as it was.
        /// </summary>
        public double MedianOfVector(int[] V)
        {
            double[] Sorted = new double[V.Length];
            for (int i = 0; i < V.Length; i++)
            {
                Sorted[i] = Convert.ToDouble(V[i]);
            }
            Array.Sort(Sorted);

            int Mid = Sorted.Length / 2;
            if (Sorted.Length % 2 == 1)
            {
                return Sorted[Mid];
            }
            return (Sorted[Mid - 1] + Sorted[Mid]) / 2;
        }

        public int FindMaxMatrix(int[,] X)
        {
            int MaxElement = X[0, 0];
            foreach (int element in X)
            {
                if (element > MaxElement)
                {
                    MaxElement = element;
                }
            }
            return MaxElement;
        }

        public int FindMinMatrix(int[,] X)
        {
            int MinElement = X[0, 0];
            foreach (int element in X)
            {
                if (element < MinElement)
                {
                    MinElement = element;
                }
            }
            return MinElement;
        }

        public int[,] TransposeMatrix(int[,] X)
        {
            int M = X.GetLength(0);
            int N = X.GetLength(1);
            int[,] Y = new int[N, M];
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    Y[j, i] = X[i, j];
                }
            }
            return Y;
        }

        /// <summary>
        /// Puts Right beside Left: the rows stay, the columns add.
        /// </summary>
        public T[,] Append_Two_Matrix_Xaxis<T>(T[,] Left, T[,] Right)
        {
            int M = Left.GetLength(0);
            int N1 = Left.GetLength(1);
            int N2 = Right.GetLength(1);
            T[,] Y = new T[M, N1 + N2];
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N1; j++)
                {
                    Y[i, j] = Left[i, j];
                }
                for (int j = 0; j < N2; j++)
                {
                    Y[i, N1 + j] = Right[i, j];
                }
            }
            return Y;
        }

        /// <summary>
        /// Puts Down under Top: the columns stay, the rows add.
        /// </summary>
        public T[,] Append_Two_Matrix_Yaxis<T>(T[,] Top, T[,] Down)
        {
            int M1 = Top.GetLength(0);
            int M2 = Down.GetLength(0);
            int N = Top.GetLength(1);
            T[,] Y = new T[M1 + M2, N];
            for (int j = 0; j < N; j++)
            {
                for (int i = 0; i < M1; i++)
                {
                    Y[i, j] = Top[i, j];
                }
                for (int i = 0; i < M2; i++)
                {
                    Y[M1 + i, j] = Down[i, j];
                }
            }
            return Y;
        }

        /// <summary>
        /// One line per matrix row, the values separated by commas.
        /// </summary>
        public void WriteMatrixToCsvFile(double[,] X, string path)
        {
            using (StreamWriter Writer = new StreamWriter(path))
            {
                for (int i = 0; i < X.GetLength(0); i++)
                {
                    string[] Row = new string[X.GetLength(1)];
                    for (int j = 0; j < X.GetLength(1); j++)
                    {
                        Row[j] = X[i, j].ToString(CultureInfo.InvariantCulture);
                    }
                    Writer.WriteLine(string.Join(",", Row));
                }
            }
        }
    }
}
