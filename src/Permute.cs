using UnityEngine;


public class Permute
{

    public Permute()
    {
    }

    /// <summary>
    /// To swap values of a and b
    /// </summary>
    private void swap(ref char a, ref char b)
    {
        // The early return is required. When a and b alias the same element, the XOR swap would
        // zero it. Equal values need no swap anyway.
        if (a == b) return;

        a ^= b;
        b ^= a;
        a ^= b;
    }

    /// <summary>
    /// Logs every permutation of the list.
    /// </summary>
    /// <param name="list"></param>
    public void setper(char[] list)
    {
        int lastIndex = list.Length - 1;
        // An empty array gives m = -1, so k never equals m, the loop does not run, and nothing is
        // logged.
        go(list, 0, lastIndex);
    }

    /// <summary>
    /// This function generates the permutations of the sequence
    /// by swapping elements in each recursive call.
    /// </summary>
    /// <param name="list"></param>
    /// <param name="k"></param>
    /// <param name="m"></param>
    private void go(char[] list, int k, int m)
    {
        int i;
        // One full ordering is done at this point. n distinct chars log n! lines, duplicates
        // included.
        if (k == m)
        {
            string permutation = string.Empty;
            foreach (char ch in list)
            {
                permutation += ch;
            }
            BSDebugger.Log(permutation);          
        }
        else
        {
            //  Outer loop. 
            //	Swap, recurse, swap back. 
            for (i = k; i <= m; i++)
            {
                swap(ref list[k], ref list[i]);
                go(list, k + 1, m);
                // Swapping back restores the order, so each level starts from the same
                // arrangement.
                swap(ref list[k], ref list[i]); 
            }
        }  
    }
}
