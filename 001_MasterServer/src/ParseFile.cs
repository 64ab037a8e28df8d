/*
 * Reads per-frame bone forces from an XML file. Under root, the first child holds frame elements;
 * each child element of a frame becomes one RunParameter with the frame's framename and time plus
 * its own name and addfore_x, addfore_y, addfore_z. Example: a frame with framename 2 and time 0.1
 * holding two bone elements yields two entries, both Frame 2 and Timer 0.1. A missing file returns
 * null, not an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;

public class ParseFile 
{


    public List<RunParameter> ParseRunParameter(string filepath)
    {
        if (!File.Exists(filepath))
        {
            return null;
        }

        List<RunParameter> list = new List<RunParameter>();
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched.
        doc.XmlResolver = null;
        doc.Load(filepath);
        XmlNodeList nodeFrameList = doc.SelectSingleNode("root").FirstChild.ChildNodes;
        // Every child here must be an element, since a comment or text node fails the XmlElement
        // cast.
        foreach (XmlElement nodeFrame in nodeFrameList)
        {
            XmlAttributeCollection frameAttributes = nodeFrame.Attributes;
            foreach (XmlElement nodeFrameElement in nodeFrame)
            {
                XmlAttributeCollection elementAttributes = nodeFrameElement.Attributes;
                RunParameter parameter = new RunParameter();
                parameter.Frame = int.Parse(frameAttributes["framename"].Value);
                parameter.Timer = Convert.ToSingle(frameAttributes["time"].Value);
                parameter.BoneName = elementAttributes["name"].Value;
                parameter.Force_x = Convert.ToSingle(elementAttributes["addfore_x"].Value);
                parameter.Force_y = Convert.ToSingle(elementAttributes["addfore_y"].Value);
                parameter.Force_z = Convert.ToSingle(elementAttributes["addfore_z"].Value);
                list.Add(parameter);
            }

        }

        return list;
    }




}
public class PraseRun : MonoBehaviour
{

}
