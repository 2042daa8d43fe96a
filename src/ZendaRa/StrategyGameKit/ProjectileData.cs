/*
 * Serializable settings for a projectile, plus two methods that aim it from a start and an end
 * point: one rewrites degree and speed, the other only degree. The private fields after the recoil
 * block are scratch values for ChangeSpeedAndDegree.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    [Serializable]
    public class ProjectileData
    {
        public string id;
        public PathType pathType;
        public AttackTargetType attackTargetType;
        public AttackTeamType attackTeamType;
        public RotateType rotateType;
        public PassThroughType passThroughType;

        public Vector3 projectileOffset;

        public BoxType boxType;
        public Vector2 projectileBoxSize;
        public Vector2 particleOffset;

        public float degree;
        public float delayTime;
        public float distance;
        public float speed;

        public string resourcePath;
        public float particleLayerFactor;

        public int damageLength;
        public string damageBoxs;
        public string toneId;

        public ParticleType launchEffectId;
        public float parentShiftTime;
        public float parentShift;

        public float gravityScale;

        public float rotationSpeed;

        public string remark;

        #region copy from DamageBoxData
        /// <summary>
        /// 弹丸击退系数
        /// </summary>
        public float recoil;
        /// <summary>
        /// 击退效果持续时间
        /// </summary>
        public float recoilTime;

        public bool groundRemain;

        public bool bombTouchGround;

        #endregion

        Vector3 startToEnd;
        float angle;
        float deltaTheta;
        float theta;
        float criticalSlope;
        float criticalTheta;
        float g;
        float w;
        float h;
        float velocityX;
        float velocityY;
        Vector2 velocity;
        /// <summary>
        /// Aims an arc: angle is the slope of start-to-end above the ground plane, and BendFactor
        /// tilts it toward vertical. Example: angle 30 with 0.2 gives 30 + 60 × 0.2 = 42 degrees.
        /// The horizontal speed then solves h = w·tanθ − g·w²/(2vx²) so the arc meets the end
        /// point; speed is the length of (vx, vy) and degree takes the sign of w.
        /// </summary>
        public void ChangeSpeedAndDegree(Vector3 startPoint, Vector3 endPoint, float BendFactor = 0.2f)
        {
            startToEnd = endPoint - startPoint;
            angle = Vector3.Angle(new Vector3(startToEnd.x, 0, startToEnd.z), startToEnd);
            deltaTheta = (90 - angle) * BendFactor;
            theta = angle + deltaTheta;

            //求弧线方程
            criticalSlope = ((2f * startPoint.y - 2f * endPoint.y) * startPoint.x + (2f * endPoint.y * endPoint.x - 2f * startPoint.y * endPoint.x)) / ((startPoint.x - endPoint.x) * (startPoint.x - endPoint.x));
            criticalSlope = Mathf.Abs(criticalSlope);
            criticalTheta = Mathf.Atan(criticalSlope) * 180 / Mathf.PI;

            //求发射速度
            g = -Physics2D.gravity.y;
            w = endPoint.x - startPoint.x;
            h = endPoint.y - startPoint.y;
            //不同方向下，公式不同
            if (w > 0)
            {
                // Needs 2w·tanθ greater than 2h, else the square root gets a negative argument and
                // speed becomes NaN.
                velocityX = Mathf.Sqrt((g * w * w) / (2f * w * Mathf.Tan(theta * Mathf.PI / 180) - 2f * h));
                degree = theta;
            }
            else
            {
                velocityX = -Mathf.Sqrt((-g * w * w) / (2f * w * Mathf.Tan(theta * Mathf.PI / 180) + 2f * h));
                degree = -theta;
            }
            velocityY = velocityX * Mathf.Tan(theta * Mathf.PI / 180);
            velocity = new Vector2(velocityX, velocityY);
            speed = velocity.magnitude;
        }

        /// <summary>
        /// Sets degree to the direction from start to end, counted counterclockwise from +x in 0 to
        /// 360, by measuring start − end against left and reflecting downward shots. Example: an
        /// end point straight below gives 90, which becomes 270.
        /// </summary>
        public void ChangeDegreeAndRotation(Vector3 startPoint, Vector3 endPoint)
        {
            if (endPoint.y < startPoint.y)
            {
                degree = 360 - Vector3.Angle(startPoint - endPoint, Vector3.left);
            }
            else
            {
                degree = Vector3.Angle(startPoint - endPoint, Vector3.left);
            }
        }
    }
}
