/*
 * Swings a wing about its z axis in frame-sized steps until it reaches a target angle measured
 * from where the swing started. RotateWing is called once per frame and returns true when the
 * swing is done.
 */
using UnityEngine;

[System.Serializable]
public class WingHandler : MonoBehaviour {
   
   static public float MIN_ROTATION = -50;   
   static public float MAX_ROTATION = 0;
   static public float ROTATION_SPEED = 50;
   static public int LEFT = 1;
   static public int RIGHT;
   static public int CW = 2; //CLOCKWISE
   static public int CCW = 3; //COUNTER CLOCKWISE
   
   Transform wingTransform;
   float currentRot;
   
   public void InitWing (int wingType) {
      currentRot = 0;
      wingTransform = GetComponent(typeof(Transform)) as Transform;
   }

   /// <summary>
   /// currentRot counts the degrees turned since the current swing began; a target of 0 finishes at
   /// once.
   /// </summary>
   public bool RotateWing(float maxRotation) {
      float tempF;
      if (maxRotation < 0) {
         if (currentRot > maxRotation) { //MIN ROTATION
            tempF = -ROTATION_SPEED * Time.deltaTime;
            
            currentRot += tempF;
            wingTransform.Rotate(0,0, tempF);
            return false;
         }
         else {
            // Undoes any overshoot: for example, currentRot -50.4 aimed at -50 rotates back by .4.
            // It then resets currentRot so the next swing measures from the new pose.
            tempF = (currentRot - maxRotation);
            wingTransform.Rotate(0, 0, -tempF);
            currentRot = 0;
            return true;
         }
      }
      else if (maxRotation > 0) {
         if (currentRot < maxRotation) { //MAX ROTATION
            tempF = ROTATION_SPEED * Time.deltaTime;
            
            currentRot += tempF;
            wingTransform.Rotate(0,0, tempF);
            return false;
         }
         else {
            tempF = (currentRot - maxRotation);
            wingTransform.Rotate(0, 0, -tempF);
            currentRot = 0;
            return true;
         }
      }
      else
         return true;
   }

}
