/*
 * Serializable notice record with index, text, image, language, link and type.
 */
using System;

[Serializable]
public class Data_Notice {
  public int index;
  public string desc;
  public string image;
  public string language = String.Empty;
  public string link;
  public int type;
}
