/*
 * Holds the cat name rows as a plain list of CatNameMessage entries.
 */
using System.Collections.Generic;
public class CatNameTable 
{
    public List<CatNameMessage> DataList;
}
