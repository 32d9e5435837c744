/*
 * Compares ulong values in reverse, so a sort using it puts the largest first.
 */
using System.Collections;
using System.Collections.Generic;

namespace NetHelpers {
  public class DescendCompare : IComparer<ulong> {
    public int Compare(ulong X, ulong Y) {
      if (X > Y)
        return -1;
      else if (X < Y)
        return 1;
      else
        return 0;
    }
  }
}
