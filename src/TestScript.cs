using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Obreria;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    [TextArea]
    public string jsondata;
    public bool isactive;
    public int i,b;
    public string names;
    public class Suite
    {
        /// <summary>
        /// An untyped list; Display casts every entry to TestCase.
        /// </summary>
        public ArrayList items = new ArrayList();
        public void Display()
        {
            // An entry that is not a TestCase throws InvalidCastException here.
            foreach (TestCase tc in items)
            {
            }
        }
    } // class Suite
    public Suite s = new Suite();
    public TestCase tc = new TestCase();

    // Start is called before the first frame update
    void Start()
    {
        // jsondata must hold XML with suite and testcase elements, not JSON.
        XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(jsondata));
        // With no resolver, external references in the input are not loaded.
        reader.XmlResolver = null;

        // Ignore whitespace.
        reader.WhitespaceHandling = WhitespaceHandling.None;

        // Parse the file.
        reader.Read();
        // Stops at the end of input or at the closing suite tag, whichever comes first.
        while (!reader.EOF)
        {
            // If it's the close suite tag - stop.
            if (reader.Name == "suite" && !reader.IsStartElement())
                break;
            // If it is not the test case start element - keep reading.
            if (reader.Name != "testcase" || !reader.IsStartElement())
            {
                reader.Read();
                continue;
            }

            // We have the start element.

            // Each case is a new TestCase, so the suite keeps every case rather than the last one many times.
            tc = new TestCase();

            // Get the attribute values.
            tc.id = reader.GetAttribute("id");
            // A missing attribute gives null. The children must be arg1, arg2 and expected in that
            // order, or ReadElementString throws.
            tc.kind = reader.GetAttribute("kind");

            // Read the start element <testcase ...>; whitespace is ignored, so this reaches <arg1>.
            reader.Read();

            // Read arg1 element.
            tc.arg1 = reader.ReadElementString("arg1");

            // Read arg2 element.
            tc.arg2 = reader.ReadElementString("arg2");

            // Read the expected element.
            tc.expected = reader.ReadElementString("expected");

            // Add the test case to the list.
            s.items.Add(tc);

            // Read until the next start element.
            reader.Read();
        }
        reader.Close();
        s.Display();
    }
    /// <summary>
    /// After delay seconds it spins the wheel if one exists, and otherwise only logs.
    /// </summary>
    IEnumerator WaitForStart(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (FortuneWheel.Instance != null)
        {
            FortuneWheel.Instance.StartSpin();
        }
        else
        {
            Debug.Log("Do Load Script");
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
