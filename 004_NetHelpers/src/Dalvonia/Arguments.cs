namespace Dalvonia {
  using System;
  using System.Text.RegularExpressions;
  using System.Collections.Specialized;

  // This class collects the command line Args. Allows for /param=value, -param=value or --param=value
  [Serializable]
  public class Arguments {
    public StringDictionary Parameters;

    public int GetCount() {
      if (Parameters != null)
        return Parameters.Count;
      else
        return 0;
    }
    public string GetValue(string sArg) {
      if (Parameters != null) {
        if (Parameters.ContainsKey(sArg))
          return Parameters[sArg];
        else
          return string.Empty;
      }
      else
        return string.Empty;
    }

    /// <summary>
    /// Missing names give null here, while GetValue gives an empty string; StringDictionary keys
    /// ignore case.
    /// </summary>
    public string this[string Param] {
      get {
        return Parameters[Param];
      }
    }

    public Arguments(string[] Args) {
      Parameters = new StringDictionary();
      // Splits off a leading -, -- or / and the first = after it, so --name=value gives three
      // parts, /name two and a bare value one, even when the value holds an =.
      Regex reMatchMeta = new Regex(@"^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^=]*)=", RegexOptions.IgnoreCase | RegexOptions.Compiled);
      // Strips one optional quote from each end of a value.
      Regex reMatchQuotes = new Regex(@"^['\""]?(.*?)['\""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

      string sParameter = null;
      string[] aParts;

      foreach(string sArg in Args) {
        // Look for new parameters
        aParts = reMatchMeta.Split(sArg,3);
        switch (aParts.Length){
          // Found a value (for the last parameter found (space separator))
          case 1:
            if (sParameter != null) {
              // The first occurrence of a name wins; later duplicates are dropped.
              if (!Parameters.ContainsKey(sParameter)) {
                aParts[0] = reMatchQuotes.Replace(aParts[0], "$1");
                Parameters.Add(sParameter, aParts[0]);
              }
              sParameter = null;
            }
            break;

          // Found just a parameter
          case 2:
            // A name followed directly by another name is a flag and is stored as true.
            if (sParameter != null) { // 2 parameters in a row
              if (!Parameters.ContainsKey(sParameter)) // parameter doesn't already exist
                Parameters.Add(sParameter, "true");
            }

            sParameter = aParts[1];
            break;

          // Parameter with Value ("param=value")
          case 3:
            // Save the previous parameter
            if (sParameter != null) {
              if (!Parameters.ContainsKey(sParameter))
                Parameters.Add(sParameter, "true");
            }

            sParameter = aParts[1];

            // Save the parameter
            if (!Parameters.ContainsKey(sParameter)) {
              aParts[2] = reMatchQuotes.Replace(aParts[2], "$1");
              Parameters.Add(sParameter, aParts[2]);
            }

            sParameter = null;
            break;
        }
      }

      // In case last parameter argument has no value (space seperator), we add it w/ default value "true"
      if (sParameter != null) {
        if (!Parameters.ContainsKey(sParameter))
          Parameters.Add(sParameter, "true");
      }
    }
  }
}
