namespace IxvoRio
{
    using System;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using Microsoft.Xna.Framework.Media;
    using JigLibX.Vehicles;

    /// <summary>
    /// Chase camera that sits at an offset from a target in the target's own frame, keeps
    /// per-player viewport and projection, and builds its own frustum planes for culling.
    /// </summary>
    public class Camera
    {
        #region fields
        Vector3 chasePosition;
        Vector3 chaseDirection;

        Vector3 up = Vector3.Up;

        /// <summary>
        /// Only the initial value; the constructor replaces both offsets.
        /// </summary>
        Vector3 desiredPositionOffset = new Vector3(0.0f, 2.0f, 5.0f);
        Vector3 desiredPosition;

        Vector3 lookAtOffset = new Vector3(0.0f, 2.8f, 0.0f);
        Vector3 lookAt;

        Vector3 position;

        Viewport viewport;
        int player_index;

        float fieldOfView = MathHelper.ToRadians(45.0f);
        /// <summary>
        /// Replaced by the viewport's aspect ratio in the constructor and in SetScreen.
        /// </summary>
        float aspectRatio = 4.0f / 3.0f;
        float nearPlaneDistance = 1.0f;
        float farPlaneDistance = 100000.0f;
        float nearPlaneHeight;
        float nearPlaneWidth;
        float farPlaneHeight;
        float farPlaneWidth;

        Matrix view;
        Matrix projection;

        Vector3 direction;
        Vector3 right;

        Vector3 fc, nc;
        Vector3 ntl, ntr, nbl, nbr;
        Vector3 ftl, ftr, fbl, fbr;

        Vector3 nearPlane_normal;
        Vector3 farPlane_normal;
        Vector3 rightPlane_normal;
        Vector3 leftPlane_normal;
        Vector3 bottomPlane_normal;
        Vector3 upperPlane_normal;

        Game game;

        #endregion
        #region Properties

        public Vector3 ChasePosition
        {
            get { return chasePosition; }
            set { chasePosition = value; }
        }

        public Vector3 ChaseDirection
        {
            get { return chaseDirection; }
            set { chaseDirection = value; }
        }

        public Vector3 Up
        {
            get { return up; }
            set { up = value; }
        }

        public Vector3 DesiredPositionOffset
        {
            get { return desiredPositionOffset; }
            set { desiredPositionOffset = value; }
        }

        /// <summary>
        /// Reading DesiredPosition or LookAt recomputes them from the current chase values, so they
        /// are never stale.
        /// </summary>
        public Vector3 DesiredPosition
        {
            get
            {
                UpdateWorldPositions();
                return desiredPosition;
            }
        }

        public Vector3 LookAtOffset
        {
            get { return lookAtOffset; }
            set { lookAtOffset = value; }
        }

        public Vector3 LookAt
        {
            get
            {
                UpdateWorldPositions();
                return lookAt;
            }
        }

        public Vector3 Position { get { return position; } }
        public Viewport Viewport { get { return viewport; } set { viewport = value; } }
        public int Player_index { get { return player_index; } }

        /// <summary>
        /// players == 0 gives one full-screen view; players == 1 splits the screen horizontally,
        /// with PLAYER1 on top and PLAYER2 below.
        /// </summary>
        public void SetScreen(Viewport vp, int players, GameProperties.PLAYERS activePlayer)
        {
            viewport = vp;
            aspectRatio = viewport.AspectRatio;
            if (players == 0)
            {
                UpdateProjectionMatrix();
            }
            if (players == 1)
            {
                if (activePlayer == GameProperties.PLAYERS.PLAYER1)
                {
                    viewport.Height = vp.Height / 2;
                    // Halving the height doubles the width-to-height ratio, so the projection uses
                    // aspectRatio * 2; e.g. 800x600 gives 4/3 full screen and 800x300, 8/3, per
                    // half.
                    projection = Matrix.CreatePerspectiveFieldOfView(fieldOfView,
                        aspectRatio*2.0f, nearPlaneDistance, farPlaneDistance);
                }
                if (activePlayer == GameProperties.PLAYERS.PLAYER2)
                {
                    viewport.Height = vp.Height / 2;
                    // The lower half starts at the midpoint; e.g. a 600-pixel-high screen gives a
                    // top view at rows 0 to 299 and a bottom view at rows 300 to 599.
                    viewport.Y = vp.Height / 2;
                    projection = Matrix.CreatePerspectiveFieldOfView(fieldOfView,
                        aspectRatio * 2.0f, nearPlaneDistance, farPlaneDistance);
                }
            }
            // The culling frustum is as wide as this camera's own viewport.
            nearPlaneWidth = nearPlaneHeight * viewport.AspectRatio;
            farPlaneWidth = farPlaneHeight * viewport.AspectRatio;
        }


        public float FieldOfView { get { return fieldOfView; } set { fieldOfView = value; } }


        public Matrix View { get { return view; } }
        public Matrix Projection { get { return projection; } }
        #endregion

        #region Constructors

        public Camera(GraphicsDeviceManager graphics, int _player, Game _game)
        {
            game = _game;
            player_index = _player;

            // Set the position of the camera in world space, for our view matrix.
            desiredPositionOffset = new Vector3(50.0f, 15.0f, 0.0f);
            lookAtOffset = new Vector3(0.0f, 14f, 0.0f);

            // Set up the view frustum.
            viewport = graphics.GraphicsDevice.Viewport;
            aspectRatio = viewport.AspectRatio;
            UpdateMatrices();

            

            // Frustum plane sizes are set here from the constructor's field of view and aspect
            // ratio; SetScreen sets the widths again, and later FieldOfView changes are not followed.
            nearPlaneHeight = 2.0f * (float)Math.Tan(fieldOfView / 2.0f) * nearPlaneDistance;
            nearPlaneWidth = nearPlaneHeight * aspectRatio;
            // With a 45 degree field of view, tan(22.5 degrees) is about 0.414, so the near plane
            // is about 0.83 high at distance 1 and the far plane about 82843 high at 100000.
            farPlaneHeight = 2.0f * (float)Math.Tan(fieldOfView / 2.0f) * farPlaneDistance;
            farPlaneWidth = farPlaneHeight * aspectRatio;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Recalculates the world space positions of the position the camera is
        /// trying to get to, and where it is looking.  These points are necessarily
        /// in world space, because the chasePosition is in world space, and we have
        /// to transform the position the camera wants to get to, and where it's
        /// looking, into world space.
        /// </summary>
        private void UpdateWorldPositions()
        {
            // Construct a matrix to transform from object space to worldspace
            Matrix transform = Matrix.Identity;
            transform.Forward = ChaseDirection;
            transform.Up = Up;
            // Right is Up crossed with ChaseDirection, which gives a usable frame only while
            // ChaseDirection is not parallel to Up.
            transform.Right = Vector3.Cross(Up, ChaseDirection);

            // Calculate desired camera properties in world space
            desiredPosition = ChasePosition +
                Vector3.TransformNormal(DesiredPositionOffset, transform);

            // TransformNormal ignores translation, so the offsets are rotated into the target's
            // frame and then added to ChasePosition.
            lookAt = ChasePosition + Vector3.TransformNormal(LookAtOffset, transform);
        }

        /// <summary>
        /// Updates the camera's view and projection matrices.
        /// </summary>
        private void UpdateMatrices()
        {
            UpdateProjectionMatrix();
            UpdateViewMatrix();
        }

        /// <summary>
        /// Updates the camera's view matrix.
        /// </summary>
        private void UpdateViewMatrix()
        {
            view = Matrix.CreateLookAt(Position, LookAt, Up);
        }

        /// <summary>
        /// Updates the camera's projection matrix.
        /// </summary>
        private void UpdateProjectionMatrix()
        {
            projection = Matrix.CreatePerspectiveFieldOfView(fieldOfView,
                aspectRatio, nearPlaneDistance, farPlaneDistance);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forces the camera to be at it's ideal position.
        /// </summary>
        public void Reset()
        {
            UpdateWorldPositions();

            // Stop motion.
            position = desiredPosition;
            UpdateMatrices();
        }

        /// <summary>
        /// Rebuilds object space values in world space. Invoke before publicly
        /// returning or privately accessing world space values.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public void Update(GameTime gameTime)
        {
            // A null gameTime throws.
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            UpdateWorldPositions();

            // Time since last screen update
            float timeDelta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The camera snaps to the desired position every frame without smoothing, so the
            // elapsed time read above does not change the result.
            position = desiredPosition;

            // If lookAt equals position, the direction has zero length and normalizing it does not
            // give a usable direction.
            direction = lookAt - position;
            direction.Normalize();
            UpdateViewMatrix();

            // Frustum planes are rebuilt only while culling is on; otherwise the culling tests use
            // planes from the last update that rebuilt them.
            if (game.ViewFrustumCullingActive)
            {
                UpdateViewFrustum();
            }
        }

        public void UpdateViewFrustum()
        {
            // Right is rebuilt from the view direction and the fixed up vector; a direction
            // parallel to up would break the side planes.
            right = Vector3.Cross(direction, up);
            right.Normalize();

            fc = position + direction * farPlaneDistance;
            nc = position + direction * nearPlaneDistance;

            ftl = fc + (up * farPlaneHeight / 2) - (right * farPlaneWidth / 2);
            ftr = fc + (up * farPlaneHeight / 2) + (right * farPlaneWidth / 2);
            fbl = fc - (up * farPlaneHeight / 2) - (right * farPlaneWidth / 2);
            fbr = fc - (up * farPlaneHeight / 2) + (right * farPlaneWidth / 2);

            ntl = nc + (up * nearPlaneHeight / 2) - (right * nearPlaneWidth / 2);
            ntr = nc + (up * nearPlaneHeight / 2) + (right * nearPlaneWidth / 2);
            nbl = nc - (up * nearPlaneHeight / 2) - (right * nearPlaneWidth / 2);
            nbr = nc - (up * nearPlaneHeight / 2) + (right * nearPlaneWidth / 2);

            // Each side plane passes through the eye and one edge of the near rectangle, and its
            // normal is crossed so that it points into the frustum.
            Vector3 vector = nc + right * nearPlaneWidth / 2 - position;
            vector.Normalize();
            rightPlane_normal = Vector3.Cross(up, vector);

            vector = nc - right * nearPlaneWidth / 2 - position;
            vector.Normalize();
            leftPlane_normal = Vector3.Cross(vector, up);

            vector = nc + up * nearPlaneHeight / 2 - position;
            vector.Normalize();
            upperPlane_normal = Vector3.Cross(vector, right);

            vector = nc - up * nearPlaneHeight / 2 - position;
            vector.Normalize();
            bottomPlane_normal = Vector3.Cross(right, vector);


            // The near and far planes face each other, so a point is inside only when its signed
            // distance to every plane is zero or more.
            nearPlane_normal = direction;
            farPlane_normal = -direction;
        }
   
        /// <summary>
        /// Returns true if any of the eight corners, offset by _position, lies inside the frustum,
        /// or else if no frustum plane has the whole box behind it, so a box that spans the view
        /// counts as inside.
        /// </summary>
        public bool boundingBoxInFrustum(BoundingBox _bounds, Vector3 _position)
        {
            if (pointInFrustum(_position + new Vector3(_bounds.Min.X, _bounds.Min.Y, _bounds.Min.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Min.X, _bounds.Min.Y, _bounds.Max.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Min.X, _bounds.Max.Y, _bounds.Min.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Min.X, _bounds.Max.Y, _bounds.Max.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Max.X, _bounds.Min.Y, _bounds.Min.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Max.X, _bounds.Max.Y, _bounds.Min.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Max.X, _bounds.Min.Y, _bounds.Max.Z)))
                return true;
            if (pointInFrustum(_position + new Vector3(_bounds.Max.X, _bounds.Max.Y, _bounds.Max.Z))) 
                return true;

            // The box is wholly behind a plane when its corner farthest along that plane's normal is.
            Vector3[] normals = { nearPlane_normal, farPlane_normal, bottomPlane_normal, upperPlane_normal, rightPlane_normal, leftPlane_normal };
            Vector3[] points = { nc, fc, nbl, ntl, ntr, ntl };
            for (int i = 0; i < normals.Length; i++)
            {
                Vector3 corner = new Vector3(normals[i].X >= 0 ? _bounds.Max.X : _bounds.Min.X,
                    normals[i].Y >= 0 ? _bounds.Max.Y : _bounds.Min.Y, normals[i].Z >= 0 ? _bounds.Max.Z : _bounds.Min.Z);
                if (distancePointToPlane(normals[i], points[i], _position + corner) < 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// A sphere is rejected only when its centre lies more than _radius behind some plane.
        /// Spheres near frustum corners can pass even though they are outside.
        /// </summary>
        public bool sphereInViewFrustum(Vector3 _center, float _radius)
        {
            if (pointInFrustum(_center))
                return true;

            if (distancePointToPlane(nearPlane_normal, nc, _center) < -_radius)
                return false;
            if (distancePointToPlane(farPlane_normal, fc, _center) < -_radius)
                return false;
            if (distancePointToPlane(bottomPlane_normal, nbl, _center) < -_radius)
                return false;
            if (distancePointToPlane(upperPlane_normal, ntl, _center) < -_radius)
                return false;
            if (distancePointToPlane(rightPlane_normal, ntr, _center) < -_radius)
                return false;
            if (distancePointToPlane(leftPlane_normal, ntl, _center) < -_radius)
                return false;

            return true;
        }
        public bool pointInFrustum(Vector3 _point)
        {
            if (distancePointToPlane(nearPlane_normal, nc, _point) < 0)
                return false;
            if (distancePointToPlane(farPlane_normal, fc, _point) < 0)
                return false;
            if (distancePointToPlane(bottomPlane_normal, nbl, _point) < 0)
                return false;
            if (distancePointToPlane(upperPlane_normal, ntl, _point) < 0)
                return false;
            if (distancePointToPlane(rightPlane_normal, ntr, _point) < 0)
                return false;
            if (distancePointToPlane(leftPlane_normal, ntl, _point) < 0)
                return false;

            return true;
        }
        /// <summary>
        /// Signed distance that is positive on the side the normal points to; it equals a true
        /// distance only for unit normals, so the near and far tests use real units while the side
        /// planes' normals are not normalized.
        /// </summary>
        private float distancePointToPlane(Vector3 _planeNormal, Vector3 _planePoint, Vector3 _point)
        {
            float d = -1 * Vector3.Dot(_planeNormal, _planePoint);
            return Vector3.Dot(_planeNormal, _point) + d;
        }
        #endregion
    }
}
