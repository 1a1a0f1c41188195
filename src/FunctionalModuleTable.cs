/*
 * Holds the feature module rows as a plain list of FunctionalModuleMessage entries.
 */
using System.Collections.Generic;
public class FunctionalModuleTable 
{
    public List<FunctionalModuleMessage> DataList;
}
