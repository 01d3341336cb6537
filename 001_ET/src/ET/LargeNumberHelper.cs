/*
 * Does arithmetic on signed integers held as decimal digit strings, and shortens long digit
 * strings for display with a scale suffix. Addition and subtraction work digit by digit from the
 * right, build the result lowest digit first, and restore normal order with Reverse. Each of the
 * two hands mixed-sign cases to the other after stripping a leading '-'. In its non-negative
 * branch, subtraction orders its operands with CompareStringLarge so a smaller magnitude is taken
 * from a larger one. Subtraction and multiplication trim leading zeros with RemovePreviousZero.
 * Multiplication accepts decimal points, multiplies the bare digits, then rounds the product
 * half-up to a whole number with StringIntAdd.
 */
namespace ET
{
    public static class LargeNumberHelper
    {
        /// <summary>
        /// 查看大数字转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string LargeNumberTransformed(string value)
        {
            // Each branch keeps the digits above the matching power of 1000 and appends its
            // suffix. Every character counts toward the length, so the string is treated as plain
            // digits. For example "1234567" (7 characters) passes the >6 test and becomes "1.23M".
            if (value.Length > 30)
                return NumberTransformed(value, 30) +"Qd";
            if (value.Length > 27)
                return NumberTransformed(value, 27) + "d";
            if (value.Length > 24)
                return NumberTransformed(value, 24) + "N";
            if (value.Length > 21)
                return NumberTransformed(value, 21) + "s";
            if (value.Length > 18)
                return NumberTransformed(value, 18) + "Q";
            if (value.Length > 15)
                return NumberTransformed(value, 15) + "q";
            if (value.Length > 12)
                return NumberTransformed(value, 12) + "T";
            if (value.Length > 9)
                return NumberTransformed(value, 9) + "B";
            if (value.Length > 6)
                return NumberTransformed(value, 6) + "M";
            if (value.Length > 3)
                return NumberTransformed(value, 3) + "K";
            // Three or fewer characters are returned unchanged.
            return value;
        }
        /// <summary>
        /// 将字符串切片返回
        /// </summary>
        /// <param name="value"></param>
        /// <param name="delLength"></param>
        /// <returns></returns>
        static string NumberTransformed(string value,int delLength)
        {
            // When at least three leading digits remain, they are returned whole with no decimal
            // part: "123456789" with 6 removed gives "123". Otherwise a point is inserted after
            // the one or two leading digits and the result is cut to four characters: "12345678"
            // with 6 gives "12.3". The only caller passes a delLength of 3 or more with a value
            // longer than it, so after insertion the string has at least five characters for
            // Substring.
            if (value.Length - delLength >= 3)
                return value.Substring(0, value.Length - delLength);
            else
                return value.Insert((value.Length - delLength), ".").Substring(0, 4);
        }
        /// <summary>
        /// 加法,增数+被增数
        /// </summary>
        /// <param name="augend">被增数</param>
        /// <param name="addend">增数</param>
        /// <returns></returns>
        public static string StringIntAdd(string augend, string addend)        //加法,增数+被增数 
        {
            // Only the first character is checked for a sign, so both strings must be non-empty.
            // Mixed signs are turned into a subtraction of magnitudes.
            if (augend[0] != '-' && addend[0] != '-')
            {
                int augendLength = augend.Length - 1;       //被增数数字长度
                int addendLength = addend.Length - 1;       //增数数字长度
                int tempValue = 0;          //进位值
                string newValue = "";            //返回值
                // tempValue holds the column sum: digits from both strings are added to it, its
                // last digit is appended, and the loop step divides it by 10 to leave the carry.
                // The loop runs while either string has digits or a carry remains. Example
                // "95"+"7": 5+7=12 appends 2 with carry 1, 9+1=10 appends 0 with carry 1, then the
                // carry appends 1, giving "201", reversed to "102".
                for (; augendLength >= 0 || addendLength >= 0 || tempValue != 0; tempValue /= 10)
                {
                    if (augendLength >= 0)
                        tempValue = tempValue + (int)(augend[augendLength--] - 48);
                    if (addendLength >= 0)
                        tempValue = tempValue + (int)(addend[addendLength--] - 48);
                    newValue += (tempValue % 10).ToString();
                }
                //反转
                return Reverse(newValue);
            }
            else if (augend[0] != '-' && addend[0] == '-')      //被增数不为负数,增数为负，相减
            {
                // a + (-b) becomes a - b.
                return StringIntSub(augend, addend.Remove(0, 1));
            }
            else if (augend[0] == '-' && addend[0] != '-')       //被增数为负数,增数不为负，相减
            {
                // -a + b becomes b - a.
                return StringIntSub(addend, augend.Remove(0, 1));
            }
            else                //两数都为负
            {
                //-a+(-b)=-(a+b)
                augend = augend.Remove(0, 1);
                addend = addend.Remove(0, 1);
                int augendLength = augend.Length - 1;       //被增数数字长度
                int addendLength = addend.Length - 1;       //增数数字长度
                int tempValue = 0;          //进位值
                string newValue = "";            //返回值
                for (; augendLength >= 0 || addendLength >= 0 || tempValue != 0; tempValue /= 10)
                {
                    if (augendLength >= 0)
                        tempValue = tempValue + (int)(augend[augendLength--] - 48);
                    if (addendLength >= 0)
                        tempValue = tempValue + (int)(addend[addendLength--] - 48);
                    newValue += (tempValue % 10).ToString();
                }
                // The magnitudes were summed as in the first branch; the sign is put back on the
                // reversed sum.
                return "-" + Reverse(newValue);
            }
        }
        /// <summary>
        /// 字符串整数相减,被减数-减数
        /// </summary>
        /// <param name="minuend">被减数</param>
        /// <param name="subtrahend">减数</param>
        /// <returns></returns>
        public static string StringIntSub(string minuend, string subtrahend)      //被减数-减数
        {
            if (minuend[0] != '-' && subtrahend[0] != '-')
            {
                // flag records that the operands were swapped, so the difference of magnitudes
                // must be negated.
                bool flag = false;          //标记结果是否为负数
                                            //比较大小
                if (CompareStringLarge(minuend, subtrahend) == subtrahend)      //被减数小于减数,交换大小
                {
                    // CompareStringLarge returns the subtrahend only when it is strictly larger.
                    // Equal values give null and no swap, so the loops below subtract a smaller or
                    // equal number from a larger one.
                    string temp = minuend;
                    minuend = subtrahend;
                    subtrahend = temp;
                    flag = true;
                }

                int minuendLength = minuend.Length - 1;            //被减数长度
                int subtrahendLength = subtrahend.Length - 1;      //减数数字长度
                // tempValue is the borrow, 0 or 1, owed to the next column on the left.
                int tempValue = 0;          //借位值
                string newValue = "";            //返回值
                while ((minuendLength >= 0) && (subtrahendLength >= 0))
                {
                    int singleValue = 0;
                    // Subtracting two digit characters gives the digit difference directly,
                    // because their '0' offsets cancel. When the minuend digit is at least as
                    // large, only an incoming borrow can push the column below zero. That happens
                    // when the digits are equal and a borrow is owed, which gives 9 and a new
                    // borrow.
                    if (minuend[minuendLength] >= subtrahend[subtrahendLength])
                    {
                        singleValue = minuend[minuendLength] - subtrahend[subtrahendLength];
                        if (singleValue >= tempValue)
                        {
                            singleValue = singleValue - tempValue;
                            newValue += singleValue;
                            tempValue = 0;
                        }
                        else
                        {
                            singleValue = singleValue - tempValue + 10;
                            newValue += singleValue;
                            tempValue = 1;
                        }
                    }
                    else
                    {
                        // When the minuend digit is smaller, 10 is borrowed from the next column
                        // and any incoming borrow is paid back.
                        singleValue = minuend[minuendLength] - subtrahend[subtrahendLength] + 10 - tempValue;
                        newValue += singleValue;
                        tempValue = 1;
                    }
                    --minuendLength;
                    --subtrahendLength;
                }
                // The remaining high digits of the minuend absorb the last borrow; a 0 digit with
                // a borrow owed becomes 9 and passes the borrow on. Example "100"-"1": the columns
                // give 9, then 9 with a borrow, then 1-1=0, so "990" reverses to "099" and trims
                // to "99".
                while (minuendLength >= 0)
                {
                    // With no borrow owed, the character is copied as is.
                    if (tempValue == 0)
                        newValue += minuend[minuendLength];
                    else
                    {
                        if (minuend[minuendLength] - '0' >= tempValue)
                        {
                            int singleValue = minuend[minuendLength] - '0' - tempValue;
                            newValue += singleValue;
                            tempValue = 0;
                        }
                        else
                        {
                            int singleValue = minuend[minuendLength] - '0' - tempValue + 10;
                            newValue += singleValue;
                            tempValue = 1;
                        }
                    }
                    --minuendLength;
                }
                newValue = Reverse(newValue);
                // Borrowing can leave leading zeros, as in 100-1. An all-zero result becomes "0".
                newValue = RemovePreviousZero(newValue);
                if (!flag)
                {
                    return newValue;
                }
                else
                {
                    return "-" + newValue;
                }
            }
            else if (minuend[0] != '-' && subtrahend[0] == '-')     //被减数不为负,减数为负
            {
                // a - (-b) becomes a + b.
                return StringIntAdd(minuend, subtrahend.Remove(0, 1));
            }
            else if (minuend[0] == '-' && subtrahend[0] != '-')      //被减数为负,减数不为负
            {
                // -a - b becomes -(a + b).
                return "-" + StringIntAdd(minuend.Remove(0, 1), subtrahend);
            }
            // When both are negative, -a - (-b) equals b - a, so the stripped magnitudes are
            // passed in swapped order.
            return StringIntSub(subtrahend.Remove(0, 1), minuend.Remove(0, 1));
        }

        public static string StringPositiveMultiplication(string multiplicand, string multiplier)
        {
            // offsetLength is the total count of digits after the decimal points of both operands,
            // which is how many trailing digits of the integer product are fractional.
            int offsetLength = 0;

            // The scan from the right stops at the first point it finds, so at most one point per
            // operand is removed.
            for (int i = multiplicand.Length - 1; i >= 0; --i)
            {
                if (multiplicand[i] == '.')
                {
                    offsetLength += (multiplicand.Length - 1 - i);
                    multiplicand = multiplicand.Remove(i, 1);
                    break;
                }
            }
            for (int i = multiplier.Length - 1; i >= 0; --i)
            {
                if (multiplier[i] == '.')
                {
                    offsetLength += (multiplier.Length - 1 - i);
                    multiplier = multiplier.Remove(i, 1);
                    break;
                }
            }

            multiplicand = RemovePreviousZero(multiplicand);
            multiplier = RemovePreviousZero(multiplier);
            // A product of an m-digit and an n-digit number has at most m+n digits, so the array
            // has a cell for every column.
            int[] mulArray = new int[multiplier.Length + multiplicand.Length];

            for (int i = 0; i < mulArray.Length; ++i)
            {
                mulArray[i] = 0;
            }

            // Digit i of the multiplier times digit j of the multiplicand lands at index i+j+1,
            // which keeps a single digit, and the overflow goes to i+j. That left cell may briefly
            // exceed 9, but it is reduced when a later pair writes to it as its i+j+1 cell. Index
            // 0 keeps the final carry and stays below 10 because the product fits in m+n digits.
            for (int i = multiplier.Length - 1; i >= 0; --i)
            {
                for (int j = multiplicand.Length - 1; j >= 0; --j)
                {
                    int mul = (multiplier[i] - '0') * (multiplicand[j] - '0');
                    //计算进位
                    mul += mulArray[i + j + 1];
                    mulArray[i + j] += mul / 10;
                    mulArray[i + j + 1] = mul % 10;
                }
            }

            //拼接返回值
            string newValue = "";
            for (int i = 0; i < mulArray.Length; ++i)
            {
                newValue += mulArray[i];
            }

            // The top cell is often 0; for example, 2*3 fills [0,6].
            newValue = RemovePreviousZero(newValue);
            //调整小数点
            bool isCarry = false;
            // The result is rounded half-up to a whole number. Padding ensures at least one
            // integer digit, the first fractional digit decides the carry, and all fractional
            // digits are cut. Example "1.5"*"3": 15*3=45 with offset 1, the digit '5' sets the
            // carry, and "4" plus 1 gives "5". For "0.2"*"0.2", the product 4 has offset 2 and is
            // padded to "004"; its first fractional digit is '0', so the result is "0".
            if (offsetLength > 0)
            {
                newValue = newValue.PadLeft(offsetLength + 1, '0');
                if (newValue[newValue.Length - offsetLength] >= '5')
                    isCarry = true;
                newValue = newValue.Substring(0, newValue.Length - offsetLength);
            }
            if (isCarry)
            {
                newValue = StringIntAdd(newValue, "1");
            }
            return newValue;
        }
        private static string Reverse(string value)
        {
            // Characters are appended from the end, so the string comes out reversed. The add and
            // subtract routines build their digits lowest first and rely on this to restore normal
            // order.
            char[] chs = value.ToCharArray();
            string newValue = string.Empty;
            for (int i = chs.Length - 1; i >= 0; --i)
            {
                newValue += chs[i];
            }
            return newValue;
        }

        private static string RemovePreviousZero(string value)
        {
            int removeZeroNum = 0;
            // Counts the leading '0' characters. An empty or all-zero string becomes "0", so
            // callers never get an empty result.
            while (removeZeroNum < value.Length && value[removeZeroNum] == '0')
                ++removeZeroNum;
            if (removeZeroNum == value.Length)
                value = "0";
            else
                value = value.Substring(removeZeroNum);
            if (value == null)
                value = "0";
            return value;
        }
        //比较大数字大小
        public static string CompareStringLarge(string firstNum, string secondNum)
        {
            // Length is compared first, so both strings are taken as unsigned digits without
            // leading zeros. Strings of equal length are compared digit by digit from the most
            // significant, and identical values return null rather than either argument.
            if (firstNum.Length < secondNum.Length)
                return secondNum;
            else if (firstNum.Length == secondNum.Length)
            {
                for (int i = 0; i < firstNum.Length; ++i)
                {
                    if (firstNum[i] < secondNum[i])
                        return secondNum;
                    else if (firstNum[i] > secondNum[i])
                        return firstNum;
                }
                return null;
            }
            else
                return firstNum;
        }
    }
}
