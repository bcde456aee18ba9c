/*
 * Generates a nine-slice background bitmap for a control from a source image. Borders of width
 * Left, Top, Right and Bottom are cut from the image corners and edges and drawn at the target
 * control size, with edge and center strips stretched or tiled per FillLayout. Generated bitmaps
 * are cached in a static dictionary keyed by GetHashCode, with reference counts, so instances with
 * an identical setup share one image. Assigning DoomedControl releases the previous control and
 * listens to Layout, deferring regeneration to the next Application.Idle. Property changes call
 * ForceRefresh, which recomputes the source slices and reassigns the control's BackgroundImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

namespace CommonUtils
{
	public class SkinnedBackground : System.ComponentModel.Component
	{
		#region Data members

		/// <summary>
		/// Cache of generated bitmaps shared by all instances and keyed by each instance's
		/// GetHashCode; an ImageHolder count tracks how many instances use each entry.
		/// </summary>
		static Dictionary<int, ImageHolder> m_generatedImagesStore = new Dictionary<int, ImageHolder>();
		/// <summary>
		/// When set, assigning DoomedControl clears that control's background instead of leasing
		/// it.
		/// </summary>
		static bool m_disableAll = false;
		Bitmap        m_sourceImage;
		FastImageHash m_imageHash;
		FillType     m_fillLayout;
		int          m_top;
		int          m_left;
		int          m_bottom;
		int          m_right;

		System.Windows.Forms.Control m_control;
		/// <summary>
		/// Cache key this instance last requested in GimeBitmap, released when the setup changes. 0
		/// means none is held.
		/// </summary>
		int m_oldHash = 0;

		/// <summary>
		/// The nine source slices of the image, recomputed from the borders by
		/// RecomputeSrcRectangles.
		/// </summary>
		Rectangle m_srcTopLeft, m_srcTop, m_srcTopRight;
		Rectangle m_srcLeft,    m_srcCenter, m_srcRight;
		Rectangle m_srcBottomLeft, m_srcBottom, m_srcBottomRight;

		private System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// HTitle and VTitle are bits tested in DrawStripe. Tile sets both bits; Stretch sets
		/// neither, so edges and center are scaled to fit.
		/// </summary>
		[System.Flags]
		[Category("Image")]
		[Browsable(true)]
		public enum FillType
		{
			Stretch     =   0,
			HTitle      =   1,
			VTitle      =   2,
			Tile        =   3
		}

		/// <summary>
		/// Cache entry. The counter starts at 1 for the instance that generated the image, and Pop
		/// removes the entry when it reaches 0.
		/// </summary>
		public class ImageHolder
		{
			public int m_referenceCounter;
			public System.Drawing.Image m_bitmap;

			public ImageHolder(Image bitmap)
			{
				m_referenceCounter = 1;
				m_bitmap = bitmap;
			}
		}
		public static Dictionary<int, ImageHolder> GeneratedImagesStore
		{
			get { return m_generatedImagesStore; }
		}

		public static bool DisableAll
		{
			get { return m_disableAll; }
			set { m_disableAll = value; }
		}

		#region Design-time properties

		#region Stripe Size

		/// <summary>
		/// Packs the four borders into a Rectangle: X is Left, Y is Top, Width is Right and Height
		/// is Bottom, not a real position and size. Setting it refreshes once per border.
		/// </summary>
		[Category("Stripes")]
		[Browsable(true)]
		public System.Drawing.Rectangle Stripes
		{
			get
			{
				return new Rectangle(Left, Top, Right, Bottom);
			}
			set
			{
				Left = value.X;
				Top = value.Y;
				Right = value.Width;
				Bottom = value.Height;
			}
		}

		[Category("Stripes")]
		[Browsable(false)]
		public int Bottom
		{
			get { return m_bottom; }
			set 
			{
				m_bottom = value;
				ForceRefresh();
			}
		}

		[Category("Stripes")]
		[Browsable(false)]
		public int Left
		{
			get { return m_left; }
			set 
			{ 
				m_left = value;
				ForceRefresh();
			}
		}

		[Category("Stripes")]
		[Browsable(false)]
		public int Right
		{
			get { return m_right; }
			set 
			{
				m_right = value;
				ForceRefresh();
			}
		}

		[Category("Stripes")]
		[Browsable(false)]
		public int Top
		{
			get { return m_top; }
			set
			{
				m_top = value;
				ForceRefresh();
			}
		}
		#endregion

		#region Source Image

		[Category("Image")]
		[Browsable(true)]
		public Bitmap SourceImage
		{
			get { return m_sourceImage; }
			set 
			{
				// Releases this instance's cache reference under the current key before the image
				// change alters the hash. m_oldHash is then reset so that GimeBitmap does not
				// release it a second time.
				Pop(this.GetHashCode());
				m_oldHash = 0;
				m_sourceImage = value;
				m_imageHash.Bitmap = m_sourceImage;
				ForceRefresh();
			}
		}

		#endregion

		#region Layout


		[Browsable(true)]
		public FillType FillLayout
		{
			get { return m_fillLayout; }
			set 
			{
				m_fillLayout = value;
				ForceRefresh();
			}
		}

		#endregion
		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// m_imageHash is created first because GetHashCode depends on it. Init then sets 16-pixel
		/// borders directly, without refreshing.
		/// </summary>
		public SkinnedBackground()
		{
			m_imageHash = new FastImageHash(null);
			InitializeComponent();
			Init();	// init the public props
		}

		/// <summary>
		/// Designer constructor: registers with the container so the component is disposed along
		/// with it.
		/// </summary>
		public SkinnedBackground(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			m_imageHash = new FastImageHash(null);

			InitializeComponent();
			Init();	// init the public props
		}

		#endregion

		#region Public methods
		/// <summary>Gets the hash code for the rendition setup</summary>
		public override int GetHashCode()
		{
			// Each border keeps only its low 8 bits, one per byte. Borders of 16 give 0x10101010,
			// and a border of 272 hashes like 16.
			const int b = 0x000000ff;
			int stripesHash = 
				(m_left   & b) | 
				(m_top    & b) <<  8 | 
				(m_right  & b) << 16 | 
				(m_bottom & b) << 24;
			// Control size is packed as width | height<<16; for example, 200x100 gives 0x006400C8.
			// Without a control it contributes 0.
			int imageExtentsHash = (m_control != null) ? m_control.Width | m_control.Height<<16 : 0;
			int imageHash = m_imageHash.GetHashCode();
			// The result is the cache key used by GimeBitmap, so equal setups on equal-sized
			// controls share one generated bitmap.
			return ( stripesHash ^ imageHash ^ imageExtentsHash ) + (int)this.FillLayout;
		}

		#endregion

		#region Private methods

		private void AssignImage(System.Windows.Forms.Control control)
		{
			// The bitmap already matches the control size, so Stretch draws it at 1:1. GimeBitmap
			// may return null, which clears the background.
			control.BackgroundImage = GimeBitmap();
			control.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		}

		public void ForceRefresh()
		{
			ForceRefresh(true);
		}

		/// <summary>
		/// Pass false when only the control size changed, since the source slices depend only on
		/// the image and the borders.
		/// </summary>
		public void ForceRefresh(bool refreshSources)
		{
			#region  Take into account design-time changes

			if( refreshSources )
			{
				RecomputeSrcRectangles();
			}


			// Without both a control and an image, nothing is drawn and the old background stays.
			if( (m_control != null) && (m_sourceImage != null) )
			{
				AssignImage(m_control);
			}
			#endregion

		}

		/// <summary>
		/// Subscribes to Layout of m_control, which DoomedControl sets before calling, then draws
		/// once.
		/// </summary>
		private void LeaseControl(System.Windows.Forms.Control control)
		{
			#region  Get notified about control's ressizing

			if (m_control != null)
			{
				m_control.Layout += new System.Windows.Forms.LayoutEventHandler(m_control_Layout);
			}
			#endregion
			ForceRefresh();
		}

		/// <summary>
		/// Clears the background and unsubscribes (an equal delegate removes the earlier one). It
		/// then drops the cache reference held under the current key.
		/// </summary>
		private void UnleaseControl()
		{
			if (m_control != null)
			{
				m_control.BackgroundImage= null;
				m_control.Layout -= new System.Windows.Forms.LayoutEventHandler(m_control_Layout);

				Pop(this.GetHashCode());
				m_oldHash = 0;
			}
		}

		/// <summary>
		/// Returns the bitmap for the current setup. A cache hit under a new key counts this
		/// instance as a user and releases the old key; a hit under the same key is reused without
		/// counting again. On a miss, the old key is released and a new image is generated and
		/// stored with count 1, unless the control lacks a positive size, in which case it returns
		/// null.
		/// </summary>
		private Image GimeBitmap()
		{
			int hash = this.GetHashCode();
			int oldHash = m_oldHash;

			m_oldHash = hash;

			ImageHolder holder;

			if (m_generatedImagesStore.TryGetValue(hash, out holder))
			{
				// For example, a second instance with the same setup finds the entry with
				// m_oldHash 0, so it raises the count to 2, and Pop(0) finds nothing.
				if (hash != oldHash)
				{
					holder.m_referenceCounter++;
					Pop(oldHash);
				}
				return holder.m_bitmap;
			}
			if (m_control != null && m_control.Width > 0 && m_control.Height > 0)
			{
				Pop(oldHash);
				Image bmp = this.GenerateImage(m_control.Width, m_control.Height);
				m_generatedImagesStore[hash] = new ImageHolder(bmp);
				return bmp;
			}

			return null;
		}

		/// <summary>
		/// Decrements the entry's count and removes the entry at 0, returning true. A missing key
		/// does nothing.
		/// </summary>
		static bool Pop(int hash)
		{
			ImageHolder holder;
			if (m_generatedImagesStore.TryGetValue(hash, out holder))
			{
				holder.m_referenceCounter--;
				if (holder.m_referenceCounter == 0)
				{
					m_generatedImagesStore.Remove(hash);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Target control whose background is generated. Assigning releases the previous control
		/// first, so one instance serves at most one control.
		/// </summary>
		[Browsable(true)]
		public System.Windows.Forms.Control DoomedControl
		{
			get { return m_control; }
			set
			{
				if (m_disableAll)
				{
					m_control = null;
					if (value != null)
					{
						value.BackgroundImage = null;
					}
					return;
				}
				UnleaseControl();
				m_control = value;
				LeaseControl(m_control);
			}
		}

		private void m_control_Resize(object sender, System.EventArgs e)
		{
			ForceRefresh(false);
		}

		bool idleSet;

		/// <summary>
		/// Layout can fire many times in a burst. idleSet keeps a single Idle subscription, so the
		/// image is regenerated once when the message queue empties.
		/// </summary>
		private void m_control_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			if (!idleSet)
			{
				idleSet = true;
				System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
			}
		}

		/// <summary>
		/// Unsubscribes itself so regeneration runs once per burst, and it reuses the existing
		/// source slices.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			idleSet = false;
			System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle);
			ForceRefresh(false);
		}


		/// <summary>
		///  - initializes the default stripe
		/// </summary>
		private void Init()
		{
			m_top    = 16;
			m_left   = 16;
			m_bottom = 16;
			m_right  = 16;
		
			m_srcTopLeft     = new Rectangle();
			m_srcTop         = new Rectangle();
			m_srcTopRight    = new Rectangle();
			
			m_srcLeft        = new Rectangle();
			m_srcCenter      = new Rectangle();
			m_srcRight       = new Rectangle();

			m_srcBottomLeft  = new Rectangle();
			m_srcBottom      = new Rectangle();
			m_srcBottomRight = new Rectangle();
		}

		/// <summary>
		/// Splits destSize into whole copies of srcSize plus leftover pixels: src 10 and dest 35
		/// give count 3, reminder 5. A zero srcSize gives count 0 and reminder destSize.
		/// </summary>
		private void ComputeStripeRepetitions(
			int		srcSize,
			int		destSize,
			out int count,
			out int reminder
			)
		{
			count    = (  srcSize > 0 ? destSize/srcSize : 0 );
			reminder = destSize - count * srcSize;
		}

		/// <summary>
		/// Draws src into dest. A positive reminder trims both to that width or height, so the last
		/// partial cell copies only the matching part of the source instead of squeezing in a whole
		/// one.
		/// </summary>
		private void DrawTile(
			Rectangle dest,
			Rectangle src,
			int verticalReminder, 
			int horizontalReminder,
			Graphics destGraphics
			)
		{
			if (horizontalReminder > 0)
			{
				dest.Width   = horizontalReminder;
				src.Width = horizontalReminder;
			}
			if (verticalReminder > 0)
			{
				dest.Height   = verticalReminder;
				src.Height = verticalReminder;
			}

			destGraphics.DrawImage(this.m_sourceImage, dest, src, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Fills dest with src. An axis without its tiling bit keeps count 1 and the full dest
		/// extent, so src is scaled along it. A tiled axis uses src-sized cells plus one trimmed
		/// cell.
		/// </summary>
		private void DrawStripe(
			Rectangle dest, 
			Rectangle src,
			Graphics destGraphics
			)
		{
			bool vTile = (( m_fillLayout & FillType.VTitle ) == FillType.VTitle);
			bool hTile = (( m_fillLayout & FillType.HTitle ) == FillType.HTitle);
			
			int vCount = 1, vReminder = 0;
			int verticalCount = 1;
			int hCount = 1, hReminder = 0;
			int horizontalCount = 1;

			Rectangle reminderRect  = dest;

			if( hTile )
			{
				ComputeStripeRepetitions( src.Width, dest.Width, 
										  out hCount,   out hReminder );
				reminderRect.Width = src.Width;
			}
			if( vTile )
			{
				ComputeStripeRepetitions( src.Height, dest.Height, 
										  out vCount,   out vReminder   );
				reminderRect.Height = src.Height;
			}

			// Example with hTile, src width 10 and dest width 35: hCount 3 and hReminder 5 give
			// four cells at x offsets 0, 10, 20 and 30, the last one 5 wide.
			verticalCount   = vReminder > 0 ? vCount+1 : vCount;
			horizontalCount = hReminder > 0 ? hCount+1 : hCount;

			for( int v = 0; v < verticalCount; v++ )
			{
				int curVerticalReminder = (v == vCount) ? vReminder : 0;
				for( int h = 0; h < horizontalCount; h++ )
				{
					int curHorizontalReminder = (h == hCount) ? hReminder : 0;
					DrawTile( reminderRect, src, curVerticalReminder, curHorizontalReminder, destGraphics );

					reminderRect.X += src.Width; // increment x coordinate
				}
				// reset x coordinate and inrement y coordinate
				reminderRect.X = dest.X;
				reminderRect.Y += src.Height;
			}
		}

		/// <summary>
		/// Draws hCount unscaled copies of src left to right from drawRect, then a piece
		/// hReminderSize wide, also narrowing drawRect when not tiling. It then moves drawRect back
		/// to dest.X, one source row down, for the next call.
		/// </summary>
		private void DrawHStripe(
			Rectangle dest, 
			Rectangle src,
			Graphics destGraphics,
			int hCount,
			int hReminderSize,
			ref Rectangle drawRect,
			bool hTile
			)
		{
			Rectangle reminderSrcRect;

			for( int i = 0; i < hCount; i++ )
			{
				destGraphics.DrawImage( this.m_sourceImage, drawRect, src, GraphicsUnit.Pixel);

				drawRect.X += src.Width;
			}

			if( !hTile )
			{
				drawRect.Width = hReminderSize;
			}

			reminderSrcRect = src;

			reminderSrcRect.Width = hReminderSize;

			destGraphics.DrawImage( this.m_sourceImage, drawRect, reminderSrcRect, GraphicsUnit.Pixel);

			drawRect.X = dest.X;
			drawRect.Width = src.Width;
			drawRect.Y += src.Height;
		}

		/// <summary>
		/// Builds a bitmap of the given size with the source's pixel format and resolution. Corners
		/// are copied at their border sizes, then the four edge strips and the center fill the
		/// space between them through DrawStripe. Placement uses m_control.Size, which matches
		/// width and height as GimeBitmap passes them.
		/// </summary>
		private Image GenerateImage(
			int width, 
			int height)
		{
			Size cntrlSize = m_control.Size;
			Size imageSize = new Size(m_sourceImage.Width, m_sourceImage.Height);

			// Destination bitmap
			Bitmap result;
			
			result = new Bitmap(width, height, m_sourceImage.PixelFormat);
			result.SetResolution(m_sourceImage.HorizontalResolution, m_sourceImage.VerticalResolution);
			
			Graphics gr = Graphics.FromImage(result);
			// Draws the source at the origin, clipped to the top-left slice, which starts at 0,0.
			gr.DrawImageUnscaledAndClipped(m_sourceImage, m_srcTopLeft);

			gr.DrawImage(m_sourceImage, new Rectangle( 0, cntrlSize.Height - this.Bottom, this.Left, this.Bottom), m_srcBottomLeft, GraphicsUnit.Pixel);
			gr.DrawImage(m_sourceImage, new Rectangle(cntrlSize.Width - this.Right, 0, this.Right, this.Top), m_srcTopRight, GraphicsUnit.Pixel);
			gr.DrawImage(m_sourceImage, new Rectangle(cntrlSize.Width - this.Right, cntrlSize.Height - this.Bottom, this.Right, this.Bottom), m_srcBottomRight, GraphicsUnit.Pixel);

			DrawStripe( new Rectangle(this.Left, 0, cntrlSize.Width - (this.Left+this.Right), this.Top), 
						m_srcTop, gr);

			DrawStripe( new Rectangle(this.Left, cntrlSize.Height - this.Bottom, cntrlSize.Width - (this.Left+this.Right), this.Bottom), 
						m_srcBottom, gr);

			DrawStripe( new Rectangle(0, this.Top, this.Left, cntrlSize.Height - (this.Top+this.Bottom)), 
						m_srcLeft, gr);

			DrawStripe( new Rectangle(cntrlSize.Width - this.Right, this.Top, this.Right, cntrlSize.Height - (this.Top+this.Bottom)), 
						m_srcRight, gr);

			// For example, a 200x100 control with 16-pixel borders gets a center of (16,16,168,68)
			// and a top strip of (16,0,168,16).
			DrawStripe( new Rectangle(this.Left, this.Top, cntrlSize.Width - (this.Left+this.Right), cntrlSize.Height - (this.Top+this.Bottom)), 
						m_srcCenter, gr);

			return result;
		}

		/// <summary>
		/// Slices the source by the four border widths; a 64x64 image with 16-pixel borders gives
		/// center (16,16,32,32) and top-right (48,0,16,16). Left+Right and Top+Bottom are expected
		/// not to exceed the image size, otherwise the middle slices get zero or negative extents.
		/// </summary>
		private void RecomputeSrcRectangles()
		{
			// Without an image, the previous slices are kept.
			if( m_sourceImage == null )
				return;

			Size imageSize = new Size(m_sourceImage.Width, m_sourceImage.Height);

			#region  Compute source bitmap stripe bounds

			// TL ------T-------TR
			//|			|        |
			//|			|        |
			//L-----   C  ----    R
			//|			|        |
			//|			|        |
			//BL-------B------ BR

			m_srcTopLeft     = new Rectangle(
				0, 0, 
				this.Left, this.Top ); // ok

			m_srcTopRight    = new Rectangle(
				imageSize.Width - this.Right, 0, 
				this.Right, this.Top ); // ok
			
			m_srcBottomLeft  = new Rectangle( //ok
				0, imageSize.Height - this.Bottom, 
				this.Left, this.Bottom );

			m_srcBottomRight = new Rectangle(
				imageSize.Width - this.Right, imageSize.Height - this.Bottom,
				this.Right, this.Bottom );

			m_srcTop         = new Rectangle(
				this.Left, 0, 
				imageSize.Width - (this.Left+this.Right), this.Top ); // ok

			m_srcLeft        = new Rectangle(
				0, this.Top, 
				this.Left, imageSize.Height - (this.Top+this.Bottom) ); // ok

			m_srcRight       = new Rectangle(
				imageSize.Width - this.Right, this.Top,
				this.Right, imageSize.Height - (this.Top+this.Bottom) ); // ok

			m_srcBottom      = new Rectangle(
				this.Left, imageSize.Height - this.Bottom, 
				imageSize.Width - (this.Left+this.Right), this.Bottom );

			m_srcCenter      = new Rectangle(
				this.Left, this.Top, 
				imageSize.Width - (this.Left+this.Right),
				imageSize.Height - (this.Top+this.Bottom) );

			#endregion
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Releasing the control also drops this instance's cache reference.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				UnleaseControl();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
