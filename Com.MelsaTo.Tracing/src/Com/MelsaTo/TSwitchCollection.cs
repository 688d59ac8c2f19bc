/*
 * A typed list of TraceSwitch objects built on CollectionBase, read by position or by the switch's
 * display name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;

namespace Com.MelsaTo
{
  internal class TSwitchCollection : CollectionBase
  {
    public TSwitchCollection()
    {
    }

    public System.Diagnostics.TraceSwitch this[int index]
    {
      get
      {
        return (System.Diagnostics.TraceSwitch)List[index];
      }
      set
      {
        List[index] = value;
      }
    }

    /// <summary>
    /// Searches linearly and returns the first switch whose DisplayName matches, so among
    /// duplicates the earliest added wins. It returns null when nothing matches and has no setter.
    /// </summary>
    public System.Diagnostics.TraceSwitch this[string sindex]
    {
      get
      {
        foreach (System.Diagnostics.TraceSwitch sw in List)
        {
          if (sw.DisplayName == sindex)
          {
            return sw;
          }
        }

        return null;
      }
    }


    public void Add(System.Diagnostics.TraceSwitch stContent)
    {
      List.Add(stContent);
    }

    public void Remove(int itemNumber)
    {
      List.RemoveAt(itemNumber);
    }

    public int IndexOf(System.Diagnostics.TraceSwitch stContent)
    {
      return List.IndexOf(stContent);
    }

  }
}
