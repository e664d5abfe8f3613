// Stand-in for Fabric Crashlytics Answers' internal event wrapper (Fabric.Answers.Internal), the one class
// the tree's AnswersSharedInstanceJavaObject needs: it only holds the Java object.
using UnityEngine;

namespace Fabric.Answers.Internal {
	public class AnswersEventInstanceJavaObject {
		public AndroidJavaObject javaObject;
	}
}
