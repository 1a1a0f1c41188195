/*
 * Holds the guide rows as a plain list of GuideMessage entries.
 */
using System.Collections.Generic;
public class GuideTable 
{
    public List<GuideMessage> DataList;
}
