/*
 * Offers three static helpers: a test of whether a world point falls inside the main camera's
 * view, a shuffled list of a half-open integer range, and a conversion from a horizontal direction
 * to an angle of 0 to 360 degrees.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mud.utility
{    
    public static class CommonUtility
    {
        public static bool Visible(Vector3 position)
        {            
            Vector3 aWorldToViewportPoint = Camera.main.WorldToViewportPoint(position);
            // Viewport x and y inside (0,1) mean on screen, with edges excluded; z above 0 means
            // in front of a perspective camera, and that check is skipped for orthographic
            // cameras.
            return ((Camera.main.isOrthoGraphic || aWorldToViewportPoint.z > 0) && (aWorldToViewportPoint.x > 0 && aWorldToViewportPoint.x < 1 && aWorldToViewportPoint.y > 0 && aWorldToViewportPoint.y < 1));
        }
        
        public static List<int> RandomSequence(int from, int to)
        {            
            List<int> aList = new List<int>();
            
            // from is included and to is excluded; from >= to gives an empty list.
            for (int i = from; i < to; ++i)
            {
                aList.Add(i);
            }
            
            int aIndex = 0;
            int temp = 0;            
            int aSize = aList.Count;
            
            for (int i = 0; i < aSize; ++i)
            {
                // Random.Range with ints excludes its upper bound, so aIndex lies in [i, aSize-1]
                // and each position swaps with itself or a later one.
                aIndex = Random.Range(0, aSize - i) + i;
                
                temp = aList[i];
                
                aList[i] = aList[aIndex];
                aList[aIndex] = temp;
            }
            
            return aList;
        }

        public static float DirectionToAngle(Vector3 direction)
        {            
        	direction.y = 0;
        	direction.Normalize();
        	
        	float angle = 0;
    		
    		if (direction.x > 0)
    		{
    			angle = Vector3.Angle(Vector3.forward, direction);
    		}
    		else
    		{    		
    			// Angles run clockwise from +Z seen from above: (-1,0,0) gives 270, and straight
    			// forward (x = 0) falls here and returns 360.
    			angle = 360 - Vector3.Angle(Vector3.forward, direction);
            }            
            
            return angle;
        }
    }
}
