/*
 * Wraps the Android Answers singleton obtained through its static getInstance, and forwards a
 * named method call carrying another wrapper's Java object.
 */
using UnityEngine;

namespace Fabric.Answers.Internal
{
    internal class AnswersSharedInstanceJavaObject
    {
        private AndroidJavaObject javaObject;

        public AnswersSharedInstanceJavaObject()
        {
            AndroidJavaClass AnswersClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
            javaObject = AnswersClass.CallStatic<AndroidJavaObject>("getInstance");
        }

        public void Log(string methodName, AnswersEventInstanceJavaObject eventInstance)
        {
            javaObject.Call(methodName, eventInstance.javaObject);
        }
    }
}
