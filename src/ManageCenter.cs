/*
 * Transform extensions that move a parent to the average position of its descendants without
 * moving the descendants in the world.
 */
using UnityEngine;

public static class ManageCenter
{

    public static void CenterOnChildren(this Transform t)
    {
        // Find center position
        var centerPosition = GetCenterPositionOfAllChild(t);

        // Unparent children
        var children = new Transform[t.childCount];
        for (int i = 0; i < t.childCount; i++)
        {
            children[i] = t.GetChild(i);
        }
        // Children are collected into an array first, because detaching them changes childCount
        // and the child indices.
        for (int i = 0; i < children.Length; i++)
        {
            children[i].parent = null;
        }

        // Set position and then reparent children to stop them from moving
        t.position = centerPosition;
        // Reattaching after the parent has moved keeps each child's world position, so only the
        // parent visibly shifts.
        for (int i = 0; i < children.Length; i++)
        {
            children[i].parent = t;
        }
    }
    public static Vector3 GetCenterPositionOfAllChild(this Transform t)
    {
        var center = Vector3.zero;
        var count = t.childCount;
        var c = 0;
        for (int i = 0; i < count; i++)
        {
            var child = t.GetChild(i);
            // A child that has children adds the center of its own descendants, not its own
            // position, and each direct child counts once. Leaves at (0,0,0) and (2,0,0) give
            // (1,0,0).
            if (child.childCount == 0)
                center += child.position;
            else
                center += GetCenterPositionOfAllChild(child);
            c++;
        }

        // With no children the transform's own position is returned, which also avoids dividing by
        // zero.
        if (count > 0)
            return center / c;
        else
            return t.position;
    }
}
