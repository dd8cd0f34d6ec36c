/*
 * Turns a stream of touch points into a smoothed stroke Path on Android. addPoint keeps a sliding
 * window of four points. Once the window is full it derives control points from two overlapping
 * triples, builds the cubic segment between the middle two points, and drops the oldest point.
 * addBezier appends each segment to a flat list of a start point followed by control1, control2
 * and end triples. It caps that list at maxPoint, rebuilds the Path from it, and re-seeds and
 * widens mDirtyRect over every listed point. drawPath renders the Path onto a canvas, and
 * getDirtyRect reports the padded region to redraw.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace DroidLib.Bezier
{
    public class PathPainter
    {

        private RectF mDirtyRect;
        private Context context;
        /// <summary>
        /// Reused on every call, so a result is overwritten by the next call; addPoint reads tmp.c2
        /// before calling calculateCurveControlPoints again.
        /// </summary>
        private ControlTimedPoints mControlTimedPointsCached = new ControlTimedPoints();
        private Bezier mBezierCached = new Bezier();
        private List<TimedPoint> mPoints;
        private Paint mPaint = new Paint();
        private Path path = new Path();
        /// <summary>
        /// Upper bound on entries in timedPointList; addBezier removes the excess three at a time.
        /// Default 50.
        /// </summary>
        private int maxPoint = 50;

        public PathPainter(Context context)
        {
            this.context = context;
            this.mDirtyRect = new RectF();
            this.mPoints = new List<TimedPoint>();
            mPaint.AntiAlias = true;
            mPaint.SetStyle( Paint.Style.Stroke);
            mPaint.StrokeCap = Paint.Cap.Round;
            mPaint.StrokeJoin = Paint.Join.Round;
        }

        public void setStrokeWidth(float strokeWidth)
        {
            mPaint.StrokeWidth = strokeWidth;
        }

        public void setColor(int color)
        {
            mPaint.Color =new Color(color);
        }


        /// <summary>
        /// Returns true only when this touch completed a new curve segment.
        /// </summary>
        public bool addPoint(float x, float y)
        {
            return addPoint(getNewPoint(x,y));
        }

        /// <summary>
        /// TimedPoint.set stamps the current time on the new point.
        /// </summary>
        public TimedPoint getNewPoint(float x, float y)
        {
            TimedPoint p1 = new TimedPoint();
            p1.set(x, y);
            return p1;
        }


        /// <summary>
        /// Flat list holding one start point, then control1, control2 and end for each segment
        /// still drawn.
        /// </summary>
        private  List<TimedPoint >timedPointList= new List<TimedPoint>();

        /// <summary>
        /// The first touch is duplicated, so the window becomes [p, p]. The next two touches bring
        /// it to four, and only then is the first curve emitted, running from the duplicate of p to
        /// the second touch.
        /// </summary>
        private bool addPoint(TimedPoint newPoint)
        {
            this.mPoints.Add(newPoint);
            int pointsCount = this.mPoints.Count;
            if (pointsCount > 3)
            {
                // c2 comes from triple (0,1,2) and lies on the side of point 1 facing point 2. c3
                // comes from triple (1,2,3) and lies on the side of point 2 facing point 1, so
                // each end's tangent matches its neighbouring segment.
                ControlTimedPoints tmp = this.calculateCurveControlPoints(this.mPoints[0], this.mPoints[1], this.mPoints[2]);
                TimedPoint c2 = tmp.c2;
                tmp = this.calculateCurveControlPoints(this.mPoints[1], this.mPoints[2], this.mPoints[3]);
                TimedPoint c3 = tmp.c1;
                Bezier curve = this.mBezierCached.set(this.mPoints[1], c2, c3, this.mPoints[2]);
                this.addBezier(curve);
                // Sliding the window leaves three points, so the next touch completes another
                // segment.
                this.mPoints.RemoveAt(0);
                return true;
            }
            else if (pointsCount == 1)
            {

                TimedPoint firstPoint = this.mPoints[0];
                this.mPoints.Add(getNewPoint(firstPoint.x, firstPoint.y));
            }
            return false;

        }

        public void setMaxPoint(int maxPoint)
        {
            this.maxPoint = maxPoint;
        }

        private void addBezier(Bezier curve)
        {
            // The start point is added only once; every later segment begins at the previous end
            // point.
            if (timedPointList.Count == 0)
            {
                timedPointList.Add(curve.startPoint);

            }
            timedPointList.Add(curve.control1);
            timedPointList.Add(curve.control2);
            timedPointList.Add(curve.endPoint);
            // Trimming removes the start point and the first curve's controls, so the first curve's
            // end becomes the new start and the triples stay in step.
            while (timedPointList.Count > maxPoint)
            {
                timedPointList.RemoveRange(0, 3);
            }
            // The Path is rebuilt from scratch each time, so trimmed segments disappear from it.
            path.Rewind();
            TimedPoint startPoint = timedPointList[0];
            path.MoveTo(startPoint.x, startPoint.y);

            //增加各种点，这些参数会影响快速书写时绘制的正确性
            mDirtyRect.Set(startPoint.x, startPoint.y, startPoint.x, startPoint.y);

            // i sits on a segment's start point, and three pre-increments read its controls and
            // end, leaving i on that end for the next segment. A list of 4 entries gives one
            // CubicTo, and 7 entries give two.
            for (int i = 0; i < timedPointList.Count - 3; )
            {

                TimedPoint control1 = timedPointList[++i]; expandDirtyRect(control1);
                TimedPoint control2 = timedPointList[++i]; expandDirtyRect(control2);
                TimedPoint endPoint = timedPointList[++i]; expandDirtyRect(endPoint);
                path.CubicTo(control1.x, control1.y, control2.x, control2.y, endPoint.x, endPoint.y);

            }

        }

        private void expandDirtyRect(TimedPoint timedPoint)
        {
            expandDirtyRect(timedPoint.x, timedPoint.y);
        }

        /// <summary>
        /// Draws with the caller's Paint instead of the one configured by setStrokeWidth and
        /// setColor.
        /// </summary>
        public void drawPath(Canvas mSignatureBitmapCanvas, Paint mPaint)
        {
            mSignatureBitmapCanvas.DrawPath(path, mPaint);
        }

        public void drawPath(Canvas mSignatureBitmapCanvas)
        {
            mSignatureBitmapCanvas.DrawPath(path, mPaint);
        }

        /// <summary>
        /// Rounds density times dp; for example, 3 dp at density 2.625 gives 7.875, which rounds to
        /// 8.
        /// </summary>
        public static int convertDpToPx(Context context, float dp)
        {
            return (int)Math.Round(context.Resources.DisplayMetrics.Density * dp);
        }

         

        /// <summary>
        /// Grows the rect to include the point. An else-if is enough because the Set in addBezier
        /// starts with Left == Right, so a point cannot lie both left of Left and right of Right.
        /// </summary>
        private void expandDirtyRect(float historicalX, float historicalY)
        {
            if (historicalX < this.mDirtyRect.Left)
            {
                this.mDirtyRect.Left = historicalX;
            }
            else if (historicalX > this.mDirtyRect.Right)
            {
                this.mDirtyRect.Right = historicalX;
            }

            if (historicalY < this.mDirtyRect.Top)
            {
                this.mDirtyRect.Top = historicalY;
            }
            else if (historicalY > this.mDirtyRect.Bottom)
            {
                this.mDirtyRect.Bottom = historicalY;
            }
        }

        public Rect getDirtyRect()
        {
            //不加这一步会出现各种绘制不完整的问题
            float halfStrokeWidth = 2 * convertDpToPx(this.context, this.mPaint.StrokeWidth);
            // Pads every side by twice the stroke width converted to pixels, then truncates to
            // ints. For example, stroke width 3 at density 2 gives 6 px, so each side grows by 12.
            return new Rect((int)(this.mDirtyRect.Left - halfStrokeWidth), (int)(this.mDirtyRect.Top - halfStrokeWidth), (int)(this.mDirtyRect.Right + halfStrokeWidth), (int)(this.mDirtyRect.Bottom + halfStrokeWidth));

        }

        /// <summary>
        /// m1 and m2 are the midpoints of s1–s2 and s2–s3. cm splits the line from m2 toward m1 in
        /// proportion l2 / (l1 + l2). Shifting both midpoints by s2 − cm makes their joining line
        /// pass through s2. Equal lengths give k = 0.5, so cm is halfway between m1 and m2.
        /// </summary>
        private ControlTimedPoints calculateCurveControlPoints(TimedPoint s1, TimedPoint s2, TimedPoint s3)
        {
            float dx1 = s1.x - s2.x;
            float dy1 = s1.y - s2.y;
            float dx2 = s2.x - s3.x;
            float dy2 = s2.y - s3.y;

            float m1X = (s1.x + s2.x) / 2.0f;
            float m1Y = (s1.y + s2.y) / 2.0f;
            float m2X = (s2.x + s3.x) / 2.0f;
            float m2Y = (s2.y + s3.y) / 2.0f;

            float l1 = (float)Math.Sqrt(dx1 * dx1 + dy1 * dy1);
            float l2 = (float)Math.Sqrt(dx2 * dx2 + dy2 * dy2);

            float dxm = (m1X - m2X);
            float dym = (m1Y - m2Y);
            float k = l2 / (l1 + l2);
            // When all three points coincide, l1 + l2 is 0 and k is NaN; 0 then places cm at m2.
            if (float.IsNaN( k)) k = 0.0f;
            float cmX = m2X + dxm * k;
            float cmY = m2Y + dym * k;

            float tx = s2.x - cmX;
            float ty = s2.y - cmY;

            return this.mControlTimedPointsCached.set(getNewPoint(m1X + tx, m1Y + ty), getNewPoint(m2X + tx, m2Y + ty));
        }

        public bool isEmpty()
        {
            return path.IsEmpty;
        }

        /// <summary>
        /// mDirtyRect is left as is; the next addBezier re-seeds it from the list's first point.
        /// </summary>
        public void clear()
        {
            path.Rewind();
            mPoints.Clear();
            timedPointList.Clear();
        }
    }
}
