/*
 * Reversibly encodes strings: each character's byte is written as base-7 digits, that digit string
 * is parsed as a decimal byte, and the bytes are Base64-encoded; TransformFrom runs these steps
 * backwards.
 */
using UnityEngine;
using System;
using System.Text;
internal static class Helper
{
 /// <summary>
 /// Example: 65 is 122 in base 7, so the string "122" is parsed and byte 122 is returned.
 /// </summary>
 private static byte ConvertoTo(byte value)
 {
  string result=string.Empty;
  while(value!=0)
  {
   result=value%7+result;
   value=(byte)(value/7);
  }
  return byte.Parse(result);
 }
 /// <summary>
 /// Reads each decimal digit as a base-7 digit, so 122 gives 1*49+2*7+2=65, undoing ConvertoTo.
 /// </summary>
 private static byte ConvertFrom(byte value)
 {
  string strgValue=value.ToString();
  int length=strgValue.Length-1;
  byte result=0;
  for(int i=0;i<=length;i++)
  {
   int currentCharCode=((byte)strgValue[i])-48;
   result+=(byte)(currentCharCode*((byte)Mathf.Pow(7,length-i)));
  }
  return result;
 }
 internal static string TransformTo(string value)
 {
  byte[] result=new byte[value.Length];
  for (int i=0;i<result.Length;++i)
  {
   result[i]=ConvertoTo((byte)value[i]);
  }
  return Convert.ToBase64String(result);
 }
 internal static string TransformFrom(string value)
 {
  // Null or empty input comes back unchanged, skipping Base64 decoding.
  if(string.IsNullOrEmpty(value))
  {
   return value;
  }
  StringBuilder result=new StringBuilder();
  byte[] bytebuf=Convert.FromBase64String(value);
  for (int i=0;i<bytebuf.Length;++i)
  {
   char currentChar=(char)ConvertFrom(bytebuf[i]);
   result.Append(currentChar);
  }
  return result.ToString();
 }
}
