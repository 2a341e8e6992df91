/*
 * Holds a chain of cubic Bézier segments, where segment i uses points[3i] to points[3i+3], so
 * neighbours share an end point. Evaluate gives a position on one segment. The sampling methods
 * step t by 0.05 and keep only some samples, chosen either by distance along z or by bend plus
 * distance. OnDrawGizmos draws the curve and Clean respaces the points along z.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bezier : MonoBehaviour 
{
	public delegate void SegmentHandler(Vector3[] points);
    public Vector3[] points;

    public Bezier()
    {
    }

    public Vector3 Evaluate(int segment, float t)
    {
        int start = segment * 3;

        float t2 = 1.0f - t;
        return t2 * t2 * t2 * points[start + 0] +
               3.0f * t * t2 * t2 * points[start + 1] +
               3.0f * t * t * t2 * points[start + 2] +
               t * t * t * points[start + 3];
    }

	public Vector3[] GetPoints(float minSegment)
	{
		List<Vector3> result = new List<Vector3>();
		
		// Segment count comes from i * 3 < points.Length - 3: with 7 points, i runs 0 and 1; with
		// fewer than 4 points, nothing is sampled.
		for (int i = 0; i*3 < points.Length - 3; i++)
		{
			result.Add(Evaluate(i, 0));
			
			float length = 0;
			for (float t = 0.05f; t < 0.95f; t += 0.05f)
			{
				Vector3 v2 = Evaluate(i, t);
				Vector3 v3 = Evaluate(i, t + 0.05f);
				
				// Only the change in z counts toward the spacing. Each segment restarts at 0 and
				// adds both of its end points.
				length += v3.z - v2.z;
				if (length > minSegment)
				{	
					result.Add(v3);	
					length = 0;
				}
			}
			
			result.Add(Evaluate(i, 1));
		}
		
		return result.ToArray();
	}

    public Vector3[] GetPylonsPoints(float minSegment)
    {
        List<Vector3> result = new List<Vector3>();

        // Starting at 10000 keeps the first sample at once. The running length carries across
        // segments, and no end points are added.
        float length = 10000;
        for (int i = 0; i * 3 < points.Length - 3; i++)
        {
            for (float t = 0.05f; t < 0.95f; t += 0.05f)
            {
                Vector3 v2 = Evaluate(i, t);
                Vector3 v3 = Evaluate(i, t + 0.05f);

                length += v3.z - v2.z;
                if (length > minSegment)
                {
                    result.Add(v3);
                    length = 0;
                }
            }
        }

        return result.ToArray();
    }

    public void EachSegment(float  minSegment, SegmentHandler handler)
    {
        List<Vector3> result = new List<Vector3>();

        for (int i = 0; i * 3 < points.Length - 3; i++)
        {
            result.Add(Evaluate(i, 0));

            float s = 0;
            float length = 0;
            for (float t = 0.05f; t < 0.95f; t += 0.05f)
            {
                Vector3 v1 = Evaluate(i, t - 0.05f);
                Vector3 v2 = Evaluate(i, t);
                Vector3 v3 = Evaluate(i, t + 0.05f);

                length += (v3 - v2).magnitude;
                s += 180 - Vector3.Angle(v1 - v2, v3 - v2);
                // && binds tighter than ||, so a sample is kept when the turn passes 5 degrees and
                // the distance passes minSegment, or when the turn alone passes 10. The turn is
                // 180 minus the angle between the chords, which is 0 on a straight run.
                if (s > 5 && length > minSegment || s > 10)
                {
                    result.Add(v3);
                    s = 0;
                    length = 0;
                }
            }

            result.Add(Evaluate(i, 1));

            // The handler gets just this segment's samples; the list is cleared afterwards so
            // segments don't mix.
            handler(result.ToArray());
            result.Clear();
        }

    }

	public Vector3[] GetSpline2(float minSegment)
	{
		// The result alternates position and unit direction: even indices are points, odd indices
		// are their directions.
		List<Vector3> result = new List<Vector3>();

		for (int i = 0; i*3 < points.Length - 3; i++)
		{
			result.Add(Evaluate(i, 0));
			result.Add((Evaluate(i, 0.05f) - Evaluate(i, 0)).normalized);
			
			float s = 0;
			float length = 0;
			for (float t = 0.05f; t < 0.95f; t += 0.05f)
			{
				Vector3 v1 = Evaluate(i, t - 0.05f);
				Vector3 v2 = Evaluate(i, t);
				Vector3 v3 = Evaluate(i, t + 0.05f);
				
                length += (v3 - v2).magnitude;
				s += 180 - Vector3.Angle(v1 - v2, v3-v2);
				if (s > 5 && length > minSegment || s > 10)
				{	
					result.Add(v3);	
					result.Add((v3 - v2).normalized);
					s = 0;
					length = 0;
				}
			}
			
			result.Add(Evaluate(i, 1));
			result.Add((Evaluate(i, 1) - Evaluate(i, 0.95f)).normalized);
		}
		
		return result.ToArray();
	}
	  
	/// <summary>
	/// Picks the same samples as EachSegment, but into one array, so each shared end point appears
	/// twice.
	/// </summary>
	public Vector3[] GetSpline(float minSegment)
	{
        List<Vector3> result = new List<Vector3>();

        for (int i = 0; i * 3 < points.Length - 3; i++)
        {
            result.Add(Evaluate(i, 0));

            float s = 0;
            float length = 0;
            for (float t = 0.05f; t < 0.95f; t += 0.05f)
            {
                Vector3 v1 = Evaluate(i, t - 0.05f);
                Vector3 v2 = Evaluate(i, t);
                Vector3 v3 = Evaluate(i, t + 0.05f);

                length += (v3 - v2).magnitude;
                s += 180 - Vector3.Angle(v1 - v2, v3 - v2);
                if (s > 5 && length > minSegment || s > 10)
                {
                    result.Add(v3);
                    s = 0;
                    length = 0;
                }
            }

            result.Add(Evaluate(i, 1));
        }

        return result.ToArray();
    }
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(0, 0, points[0].z - 10), new Vector3(0, 0, points[points.Length - 1].z + 10));

        Gizmos.color = Color.yellow;
        for (int i = 0; i * 3 < points.Length - 3; i++)
        {
            float t1 = 0;
            for (float t = 0.05f; t < 1; t += 0.05f)
            {
                Gizmos.DrawLine(
                    Evaluate(i, t1),
                    Evaluate(i, t));
                t1 += 0.05f;
            }
        }
    }

    public void Clean()
    {
        // With z values 0 and 30 over 4 points, the step is 10, giving z 0, 10, 20, 30. Every
        // point takes points[0]'s x and y.
        float segment = (points[points.Length - 1].z - points[0].z) / (points.Length - 1);

        for (int i = 1; i < points.Length; i++)
        {
            points[i] = points[i-1] + new Vector3(0,0, segment);
        }
    }
}
