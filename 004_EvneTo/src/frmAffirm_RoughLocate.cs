/*
 * Overrides saveRes to write a ground-truth text file when the result is marked Right: a first
 * line eSucceed, then all Res values on one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EvneTo
{
    public class frmAffirm_RoughLocate :frmAffirm
    {
        public override void saveRes(string txtGtFileName, List<float> Res)
        {
            // Nothing is written for an empty name or a null list. Delete reaches the switch but
            // does nothing.
            if (string.IsNullOrEmpty(txtGtFileName) || Res == null) return;
            switch (UserResult)
            {
                case userResult.Right:
                    {
                        // false overwrites any existing file. For example, Res {1.5, 2, 3} gives
                        // "1.5 2 3" with no trailing space, because i counts from 1 and the space
                        // is skipped after the last value.
                        using (StreamWriter sw = new StreamWriter(txtGtFileName, false, Encoding.Default))
                        {
                            sw.WriteLine("eSucceed");
                            int i = 1;
                            foreach (float val in Res)
                            {
                                sw.Write(val);
                                if (i != Res.Count())
                                    sw.Write(" ");
                                i++;
                            }
                        }
                        break;
                    }
                case userResult.Delete:
                    break;
            }

        }
    }
}
