using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Wrapper
{
  [Serializable]
  public class DbBitField
  {
    [XmlAttribute]
    public uint Id;
    [XmlAttribute]
    public string Name;
    public List<DbBitFieldItem> Items;

    public DbBitField()
    {
      Items = new List<DbBitFieldItem>();
    }
  }
}
