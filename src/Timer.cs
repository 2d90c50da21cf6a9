/*
 * Coroutine helpers that wait and then run an optional callback: a scaled-time delay that can
 * repeat, a real-time delay and an end-of-frame wait, each run through StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;
public class Timer
{
 public static IEnumerator Start(float duration,Action callback)
 {
  return Start(duration,false,callback);
 }
 public static IEnumerator Start(float duration,bool repeat,Action callback)
 {
  // With repeat true this loop never exits, firing the callback every duration until the coroutine
  // is stopped.
  do
  {
   yield return new WaitForSeconds(duration);
   if(callback!=null)
   {
    callback();
   }
  }while(repeat);
 }
 public static IEnumerator StartRealtime(float time,Action callback)
 {
  // Real time keeps running when Time.timeScale is changed, unlike WaitForSeconds above.
  float start=Time.realtimeSinceStartup;
  while(Time.realtimeSinceStartup<start+time)
  {
   yield return null;
  }
  if(callback!=null)
  {
   callback();
  }
 }
 public static IEnumerator NextFrame(Action callback)
 {
  yield return new WaitForEndOfFrame();
  if(callback!=null)
  {
   callback();
  }
 }
}
