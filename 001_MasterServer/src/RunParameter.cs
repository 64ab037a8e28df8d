/*
 * One bone's force for one animation frame, as filled in by ParseFile; ToString prints every field
 * on a single line for logging.
 */
using UnityEngine;

public class RunParameter
{
    public int Frame { get; set; }
    public float Timer { get; set; }
    public string BoneName { get; set;}
    public float Force_x { get; set; }
    public float Force_y { get; set; }
    public float Force_z { get; set; }
    public RunParameter()
    { }
    public override string ToString()
    {
        return string.Format("Frame:" + Frame + "  Timer:" + Timer + "  BoneName:" + BoneName + "  Force_x:" + Force_x + "  Force_y:" + Force_y + "  Force_z:" + Force_z);
    }
  
}
