/*
 * Area-of-effect shapes, each shown with an inspector tooltip when used in a serialized field.
 */
using UnityEngine;

public enum AOEType
{
    [Tooltip("一格范围")]Single,                                //只对一个目标起作用
    [Tooltip("十字5格范围")]
    Cross,                               //【位置】处于设定的范围内的一个目标范围总和
}
