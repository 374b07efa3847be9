using System;
using System.Collections;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Compares two strings in alphanumeric order. Both strings are split into
    /// consecutive chunks of digits and non-digits, which are compared pairwise:
    ///		1. When both chunks consist of digits, they are compared as numbers, so leading
    ///		   zeroes are ignored ("10" and "010" are equal) and "9" precedes "10".
    ///		2. Otherwise the chunks are compared as plain strings.
    ///		3. The first pair of chunks that differs determines the result. When all compared
    ///		   chunks are equal, the shorter input string precedes the longer one.
    /// </summary>
    public class AlphanumComparatorFast : IComparer
    {
        /// <summary>
        /// Method to compare the two input strings "x" and "y".
        /// </summary>
        /// <param name="x">the first string to be compared</param>
        /// <param name="y">the second string to be compared</param>
        /// <returns>returns a negative value if the first input string precedes the second one, 0 if the strings are equal
        /// or either argument is not a string, a positive value if the second input string precedes the first one</returns>
        public int Compare(object x, object y)
        {

            // Convert only if x is a string
            string stringX = x as string;
            // return if this fails
            if (stringX == null)
            {
                // A non-string argument compares as equal to everything, so such items keep no
                // defined order among strings.
                return 0;
            }

            // Convert only id y is a string
            string stringY = y as string;
            // return if this fails
            if (stringY == null)
            {
                return 0;
            }

            // Length of first and second string
            int lengthStringX = stringX.Length;
            int lengthStringY = stringY.Length;

            // Each offset moves on its own, because the chunks of the two strings can differ in
            // length.
            int offsetStringX = 0;
            int offsetStringY = 0;

            // Iterate the two input strings
            while ((offsetStringX < lengthStringX) && (offsetStringY < lengthStringY))
            {
                // position the first character from both input strings
                char ch1 = stringX[offsetStringX];
                char ch2 = stringY[offsetStringY];

                // reservation space to hold first and second string as character array
                char[] first = new char[lengthStringX];
                // The buffers are sized to the whole string, which is the longest possible chunk.
                char[] second = new char[lengthStringY];

                // index and offset values for first and second iteration separately
                int indexFirstIteration = 0;
                int indexSecondIteration = 0;

                // First string: collect the following characters as long as they are of the
                // same kind (digit or non-digit) as the first character of the chunk
                do
                {
                    // The first character of the chunk is always taken, so each pass uses up at
                    // least one character and the loop ends.
                    first[indexFirstIteration++] = ch1;
                    offsetStringX++;

                    // to accommodate for out of bound indexes for arrays broken out of the loop
                    // if condition evaluates to true
                    if (offsetStringX >= lengthStringX)
                        break;

                    // assigning the next character from the first string
                    ch1 = stringX[offsetStringX];

                } while (char.IsDigit(ch1) == char.IsDigit(first[0]));

                // Second string: collect the following characters as long as they are of the
                // same kind (digit or non-digit) as the first character of the chunk
                do
                {
                    // This is the same chunking for y. Its kind is decided by second[0], on its
                    // own and not tied to x's kind.
                    second[indexSecondIteration++] = ch2;
                    offsetStringY++;

                    // to accommodate for out of bound indexes for arrays broken out of the loop
                    // if condition evaluates to true
                    if (offsetStringY >= lengthStringY)
                        break;

                    // assigning the next character from the second string
                    ch2 = stringY[offsetStringY];

                } while (char.IsDigit(ch2) == char.IsDigit(second[0]));

                // Current chunk of the first string
                string chunkX = new string(first, 0, indexFirstIteration);
                // Current chunk of the second string
                string chunkY = new string(second, 0, indexSecondIteration);

                // Defining return value of the method
                int result;

                // Perform string comparison between two input strings which forms a test criteria for 
                // number versus string type comparison
                if (char.IsDigit(first[0]) && char.IsDigit(second[0]))
                {
                    // length of the first number without its leading zeroes
                    int leadingZeroesCount1 = chunkX.TrimStart(new char[] { '0' }).Length;

                    // length of the second number without its leading zeroes
                    int leadingZeroesCount2 = chunkY.TrimStart(new char[] { '0' }).Length;

                    // A number with more significant digits is the greater one, numbers
                    // of the same length are compared by their value
                    if(leadingZeroesCount1 != leadingZeroesCount2)
                    {
                        // Once leading zeroes are trimmed, a longer digit run is the bigger
                        // number. For example "100" (3 digits) is greater than "99" (2). This also
                        // avoids parsing the longer chunk.
                        result = leadingZeroesCount1.CompareTo(leadingZeroesCount2);
                    }
                    else
                    {
                        // Digit runs of the same significant length are in numeric order when
                        // compared digit by digit, even where they are too long for a number type.
                        result = Math.Sign(string.CompareOrdinal(chunkX.TrimStart('0'), chunkY.TrimStart('0')));
                    }
                }
                else
                {
                    // comparison to two strings
                    result = chunkX.CompareTo(chunkY);
                }

                // Test if the relative order of the two chunks is not 0, result 0 indicates
                // matched chunks, otherwise relative order of the two chunks is relevant
                if (result != 0)
                {
                    // return the relative order of the input strings
                    return result;
                }
            }//end of while

            // all compared chunks are equal, the shorter input string precedes
            return lengthStringX - lengthStringY;
        }// end of method Compare()
    }// end of class AlphanumComparatorFast
}
