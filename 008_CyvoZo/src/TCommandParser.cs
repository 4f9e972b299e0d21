/*
 * Looks up options in an argument array stored by setArgs, which must be called before isSet or
 * getValue; an option is any argument that contains the key as a substring, and its value is the
 * argument right after it.
 */
using System;
using System.Linq;

namespace CyvoZo
{
    public class TCommandParser
    {
        string[] mArgs;
        public void setArgs(string[] Args)
        {
            mArgs = Args;
        }

        /// <summary>
        /// True only when exactly one argument other than the last contains key; for
        /// {"-p","8080","-pp","1"} and key "-p" both "-p" and "-pp" match, so the result is false.
        /// </summary>
        public bool isSet(string key)
        {
            int tmpIndex = 0;
            for (int i = 0; i < mArgs.Count() - 1; i++)
            {
                if (mArgs[i].IndexOf(key) != -1)
                {
                    tmpIndex++;
                }
            }

            if (tmpIndex == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the argument after the first match, or an empty string when isSet is false.
        /// </summary>
        public string getValue(string key)
        {
            if (!isSet(key))
            {
                return "";
            }

            for (int i = 0; i < mArgs.Count() - 1; i++)
            {
                if (mArgs[i].IndexOf(key) != -1)
                {
                    return mArgs[i + 1];
                }
            }

            return "";
        }
    }
}
