/*
 * Serializable record of one test case, filled from XML by TestScript.
 */
using System;

[Serializable]
public class TestCase
{
    public string id;
    public string kind;
    public string arg1;
    public string arg2;
    public string expected;
}
