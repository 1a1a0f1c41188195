/*
 * Holds the cat dialogue rows as a plain list of CatTalkMessage entries.
 */
using System.Collections.Generic;
public class CatTalkTable 
{
    public List<CatTalkMessage> DataList;
}
