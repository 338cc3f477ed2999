/*
 * Holds one numeric stat as a base value, a multiplier and a flat bonus, and caches Total = Basic
 * * Percent + Numerical each time a part is set. Example: Basic 100, Percent 1.2 and Numerical 15
 * give 135.
 */
using UnityEngine;
using System;
using mud.combat.propertymodifier;

namespace mud.combat.attribute
{
    /// <summary>
    /// 角色属性
    /// </summary>
    public class Attribute
    {
        private bool negative;
        private float basic;
        private float percent;
        private float numerical;
        private float total;

        /// <summary>
        /// When negative is true Total may go below zero; when it is false a negative result reads
        /// as 0, while the cached total keeps its sign.
        /// </summary>
        public Attribute(bool negative = true)
        {
            this.negative = negative;
            basic = 0.0f;
            // Percent starts at 1 so that an untouched multiplier leaves Basic unchanged.
            percent = 1.0f;
            numerical = 0.0f;
            total = basic * percent + numerical;
        }

        public float Basic
        {
            get
            {
                return basic;
            }
            set
            {
                basic = value;
                total = basic * percent + numerical;
            }
        }

        public float Percent
        {
            get
            {
                return percent;
            }
            set
            {
                percent = value;
                total = basic * percent + numerical;
            }
        }

        public float Numerical
        {
            get
            {  
                return numerical;
            }
            set
            {
                numerical = value;
                total = basic * percent + numerical;
            }
        }

        public float Total
        {
            get
            {
                if(negative)
                {
                    return total;
                }
                else if(total < 0)
                {
                    return 0.0f;
                }
                return total;
            }
        }

        public void Clear()
        {
            // Clear sets negative back to true whatever the constructor was given, so a clamped
            // attribute stops clamping after Clear.
            negative = true;
            basic = 0.0f;
            percent = 1.0f;
            numerical = 0.0f;
            total = basic * percent + numerical;
        }
    } 
}
