/*==========================================================
    Summary：数学工具
    Time：    2021.07.13
 * ========================================================*/

namespace ET
{
    public static class MathFactory
    {
        /// <summary>
        /// 获取阶乘
        /// </summary>
        static int fun(float value)
        {
            // Multiplies 1 through the whole part of value; any value below 1 gives 1. Past 12 the
            // int product overflows and wraps.
            int num = 1;
            for (int i = 1; i <= value; i++)
            {
                num *= i;
            }
            return num;
        }


        public static float factorial(float value, int count)
        {
            // Sums fun(1) through fun(count), so count 3 gives 1 + 2 + 6 = 9; count 0 or below
            // gives 0.
            float res = 0;
            for (int i = 1; i <= count; i++)
            {
                res += fun(i);
            }
            return res;
        }
    }
}
