/*
 * Reads DXF group-code records into VectorDraw objects: viewport entities or a layout's view
 * settings, hatch boundary paths, and hatch pattern lines. Each method starts from the shared
 * CurrentRecord, calls ReadCurrentRecord to step forward, and dispatches on the record's group
 * code and value string. AddViewport gathers values until a code 0 record, then either configures
 * a layout or builds, registers and adds a vdViewport. AddBoundaryPath expects a fixed order of
 * codes and returns false at the first one that does not match, while AddPatternData stops at the
 * first mismatch and still returns true. Real numbers are parsed through ReadDouble with the
 * Activator number format.
 */
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Render;
using System;
using System.Collections.Generic;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
	public partial class vdDXFopen
	{
		/// <summary>
		/// Returns false only when a code 330 owner name matches no layout, after skipping the rest
		/// of the entity's records; every other path returns true. With islayout the values go to
		/// the layout that owns addto, otherwise into a new viewport.
		/// </summary>
		bool AddViewport(vdEntities addto, bool islayout)
		{
			vdLayout layout=null;
			vdViewport v=null;
			//Get the layout or create a new viewport
			if (islayout) layout=addto.Owner as vdLayout; 
			else v=new vdViewport();
			//variables for viewports data
			gPoint cnt=new gPoint();
			// Slots 0 to 2 hold the view direction from codes 16/26/36; after HasXprops, slot 3
			// supplies the twist for old versions, and a slot 0 value of -1001 ends the method
			// early.
			double[] vd=new double[4];
			gPoint viewctr=new gPoint();
			gPoint centerpoint=new gPoint();
			double height=0, width=0, viewsize=0, lenses=0, viewtwist=0;
			string strlayer="";
			string cliphandle="";
			string clayout="";
			string handle="";
			long renderm=0;
			short lcolor=0;
			// rc is read after each ReadCurrentRecord call, so the loop relies on it reflecting
			// the record just read.
			Record rc=CurrentRecord;
			do
			{
				// The record is advanced before the switch, so the record that was current on
				// entry is never examined here.
				ReadCurrentRecord();
				switch(rc.CodeStr)
				{
					case (10):
						cnt.x=ReadDouble(rc.ValueStr , Activator.GetNumberFormat());
						break;
					case (20):
						cnt.y=ReadDouble(rc.ValueStr ,Activator.GetNumberFormat());
						break;
					case (30):
						cnt.z=ReadDouble(rc.ValueStr ,Activator.GetNumberFormat() );
						break;
					case (12):
						centerpoint.x=ReadDouble(rc.ValueStr ,Activator.GetNumberFormat() );
						break;
					case (22):
						centerpoint.y=ReadDouble(rc.ValueStr ,Activator.GetNumberFormat() );
						break;
					case (40):
                        width = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (41):
                        height = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (42):
                        lenses = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (45):
                        viewsize = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (51):
                        viewtwist = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (5):
						handle=rc.ValueStr;
						break;
					case (16):
                        vd[0] = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (26):
                        vd[1] = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (36):
                        vd[2] = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						break;
					case (17):
						viewctr.x=ReadDouble(rc.ValueStr,Activator.GetNumberFormat());
						break;
					case (27):
						viewctr.y=ReadDouble(rc.ValueStr,Activator.GetNumberFormat());
						break;
					case (37):
						viewctr.z=ReadDouble(rc.ValueStr,Activator.GetNumberFormat());
						break;
					case (281):
						renderm=long.Parse(rc.ValueStr);
						break;
					case (8):
						strlayer=rc.ValueStr;
						break;
					case (340):
						cliphandle=rc.ValueStr;
						break;
					case (330):
						clayout=rc.ValueStr;
						// An owner name that is not a layout consumes the remaining records up to
						// the next code 0, so the caller resumes at the next entity.
						vdLayout owner=MainDoc.LayOuts.FindName(clayout) as vdLayout;
						if (owner==null) 
						{
							while(rc.CodeStr!=0) ReadCurrentRecord();
							return false;
						}
						break;
					
					case(331):
						//frozen layer
                        vdLayer lay = MainDoc.FindFromHandle(new vdHandle(rc.ValueStr), typeof(vdLayer)) as vdLayer;
						// Frozen layers are recorded only for a new viewport; in layout mode v is
						// null and the handle is ignored.
						if (lay!=null && v!=null)
						{
							v.FrozenLayerList.AddItem(lay.Name);
						}
						break;
					case (1001):
						if (islayout) 
						{
							// Extended data is passed to HasXprops while the current code stays
							// 1001; for version 14 or lower, the layout's view size and center as
							// HasXprops leaves them replace the values read so far.
							while(rc.CodeStr==1001) 
							{
								HasXprops(layout, vd, rc, new gPoint());
								if (version<=14) 
								{
									viewsize=layout.ViewSize;
									centerpoint=layout.ViewCenter;
								}
							}
						} 
						else 
						{
							while(rc.CodeStr==1001) 
							{
								HasXprops(v, vd, rc, viewctr);
								// A vd[0] of -1001 after HasXprops returns true before the
								// viewport is configured or added anywhere.
								if (vd[0]==-1001) return true;
								if (version<=14) 
								{
									viewsize=v.ViewSize;
									centerpoint=v.ViewCenter;
									viewtwist=vd[3];
								}
							}
						}
						break;
					case (62):
						lcolor=fixcolor(short.Parse(rc.ValueStr));
						break;
					case (67):
						// Code 67 with value 1 and no owner name yet selects the first layout, so
						// the viewport later goes into that layout's entities instead of addto.
						if ((rc.ValueStr.Trim()=="1")&&(clayout=="")) 
						{
							clayout=MainDoc.LayOuts[0].Name;
						}
						break;
				}
			} 
			while(rc.CodeStr!=0);
			if (islayout)
			{
				// Above version 14 the owner name from code 330 selects the layout; when none is
				// found, the name in activehandle is tried.
				if (version>14) layout=MainDoc.LayOuts.FindName(clayout);
				if (layout==null) layout=MainDoc.LayOuts.FindName(activehandle);
				if (layout!=null)
				{
					layout.ViewCenter=centerpoint;
					// A negative view size falls back to the height from code 41.
					if (viewsize>=0) layout.ViewSize=viewsize; else layout.ViewSize=height;
					// Values 3 and 4 both give Shade, 5 and 6 give ShadeOn, and 0 or any unlisted
					// value gives Wire2d; the position of the default label does not affect the
					// result.
					switch(renderm)
					{
						case(0):
							layout.RenderMode=vdRender.Mode.Wire2d;
							break;
						case(1):
							layout.RenderMode=vdRender.Mode.Wire3d;
							break;
						case(2):
							layout.RenderMode=vdRender.Mode.Hide;
							break;
						default:
							layout.RenderMode=vdRender.Mode.Wire2d;
							break;
						case(3):
							layout.RenderMode=vdRender.Mode.Shade;
							break;
						case(4):
							layout.RenderMode=vdRender.Mode.Shade;
							break;
						case(5):
							layout.RenderMode=vdRender.Mode.ShadeOn;
							break;
						case(6):
							layout.RenderMode=vdRender.Mode.ShadeOn;
							break;
					}
					// The view matrix moves the target point from codes 17/27/37 to the origin,
					// aligns with the view direction, then rotates by the twist given in degrees.
					Matrix mm=new Matrix();
					mm.TranslateMatrix(-viewctr.x,-viewctr.y,-viewctr.z);
					Vector dir=new Vector(vd[0],vd[1],vd[2]);
					mm.ApplyWCS2ECS(dir);
					mm.RotateZMatrix(Globals.DegreesToRadians (viewtwist) );
					layout.World2ViewMatrix=mm;
					layout.PerspectiveMod=vdRender.VdConstPerspectiveMod.PerspectOFF;
					// Example: lens 50, view size 10 and height 5 give a focal length of 100, and
					// a lens angle of atan(5/2/50), about 2.86, converted from radians to degrees
					// by the constant.
					if (height>0) layout.FocalLength=lenses*(viewsize/height);
					if (lenses>0) layout.LensAngle=Math.Atan(height/2.0/lenses)*57.295779513082195;
					// The layout is made active unless tilemode equals "1".
					if (!tilemode.Equals("1")) MainDoc.ActiveLayOut=layout;
					layout.SpaceMode=VdConstSpaceMode.vdModelSpace;
				}
			}
			else
			{
				//Set this viewport's variables
				v.SetUnRegisterDocument(MainDoc);
				v.setDocumentDefaults();
				InitFigureValues(v);
				v.ViewCenter=centerpoint;
				v.ViewSize=viewsize;
				v.Center=cnt;
				v.Layer=MainDoc.Layers.FindName(strlayer);
				Matrix m=new Matrix();
				// Same construction as the layout branch, except the direction vector is
				// normalized before use.
				m.TranslateMatrix(-viewctr.x,-viewctr.y,-viewctr.z);
				Vector vv=new Vector(vd[0],vd[1],vd[2]);
				vv.Normalize();
				m.ApplyWCS2ECS(vv);
				m.RotateZMatrix(Globals.DegreesToRadians (viewtwist) );
				v.World2ViewMatrix=m;
				switch(renderm)
				{
					case(0):
						v.RenderMode=vdRender.Mode.Wire2d;
						break;
					case(1):
						v.RenderMode=vdRender.Mode.Wire3d;
						break;
					case(2):
						v.RenderMode=vdRender.Mode.Hide;
						break;
					default:
						v.RenderMode=vdRender.Mode.Wire2d;
						break;
					case(3):
						v.RenderMode=vdRender.Mode.Shade;
						break;
					case(4):
						v.RenderMode=vdRender.Mode.Shade;
						break;
					case(5):
						v.RenderMode=vdRender.Mode.ShadeOn;
						break;
					case(6):
						v.RenderMode=vdRender.Mode.ShadeOn;
						break;
				}
				v.Width=width;
				v.Height=height;
				// A clip handle is applied only when a code 340 record was read.
				if (cliphandle!="") v.SetClipHandle(new vdHandle(cliphandle));
				v.PenColor.OldColorIndex =lcolor;
				MainDoc.RegisterObjectHandle(v, new vdHandle(handle));

				vdLayout lo=MainDoc.LayOuts.FindName(clayout);
				// The viewport goes to the layout named by code 330, or chosen by code 67, when
				// one is found; otherwise it is added to addto.
				if (lo!=null) lo.Entities.AddItem(v); else addto.AddItem(v);
			}
			return true;
		}
		/// <summary>
		/// The current record holds the number of boundary paths. Each path is read into its own
		/// vdCurves and added to the hatch's PolyCurves; an unexpected code returns false and
		/// leaves earlier paths in the hatch. After all paths, the curves are validated and the
		/// hatch switches to boundary mode if they are still not a valid hatch.
		/// </summary>
		bool AddBoundaryPath(vdPolyhatch myhatch)
		{
			Record rc=CurrentRecord;
			int nb=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
			int nbb=0; int e;
			ReadCurrentRecord();
			while(nbb<nb)
			{
				vdCurves paths=new vdCurves();
				int edgetype=0;
				if (rc.CodeStr!=92) return false;
				nbb+=1;
				edgetype=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
				// Bit value 2 of the path type marks a polyline path; any other type is read as a
				// list of edges.
				if ((edgetype & 2) == 2)
				{
					vdPolyline curpoly=new vdPolyline();
					bool pbulged; int verts=1;
					ReadCurrentRecord();
					if (rc.CodeStr!=72) return false;
					pbulged=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any)==1;
					ReadCurrentRecord();
					if (rc.CodeStr!=73) return false;
					if (int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any)==1) curpoly.Flag=VdConstPlineFlag.PlFlagCLOSE ;
					ReadCurrentRecord();
					if (rc.CodeStr!=93) return false;
					verts=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
					// A vertex count of zero still reads one vertex.
					if (verts==0) verts=1;
					for (int i=0;i<verts;i++)
					{
						Vertex v=new Vertex();
						ReadCurrentRecord();
                        v.x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						ReadCurrentRecord();
                        v.y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						v.z = 0;
						// A bulge record follows each x,y pair only when the code 72 flag was 1.
						if (pbulged)
						{
							ReadCurrentRecord();
                            v.Bulge = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
						}
						curpoly.VertexList.Add(v);
					}
					paths.AddItem(curpoly);
				}
				else
				{
					ReadCurrentRecord();
					if (rc.CodeStr!=93) return false;
					int lines=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
					for (int i=0;i<lines;i++)
					{
						// The edge type record may already be current, because a spline edge ends
						// with one record read past its last control point; other edges leave
						// their last consumed record current, so the next one is read.
						if (rc.CodeStr!=72) ReadCurrentRecord();
						if (rc.CodeStr!=72) return false;
						int fll=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
						switch(fll)
						{
							case 1:
                                vdLine l = new vdLine();
								ReadCurrentRecord();
								if (rc.CodeStr!=10) return false;
                                l.StartPoint.x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								ReadCurrentRecord();
								if (rc.CodeStr!=20) return false;
                                l.StartPoint.y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								l.StartPoint.z=0;
								ReadCurrentRecord();
								if (rc.CodeStr!=11) return false;
                                l.EndPoint.x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								ReadCurrentRecord();
								if (rc.CodeStr!=21) return false;
                                l.EndPoint.y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								l.EndPoint.z=0;
								paths.AddItem(l);
								break;
							case 2:
                                vdArc car = new vdArc();
								gPoint cntr=new gPoint();
								ReadCurrentRecord();
								if (rc.CodeStr!=10) return false;
                                cntr.x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								ReadCurrentRecord();
								if (rc.CodeStr!=20) return false;
                                cntr.y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								cntr.z=0;
								car.Center=cntr;
								ReadCurrentRecord();
								if (rc.CodeStr!=40) return false;
                                car.Radius = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								ReadCurrentRecord();
								if (rc.CodeStr!=50) return false;
                                // Angles arrive in degrees and are converted to radians.
                                double st = ReadDouble(rc.ValueStr, Activator.GetNumberFormat()) * (3.1415926535898 / 180.0);
								ReadCurrentRecord();
								if (rc.CodeStr!=51) return false;
                                double et = ReadDouble(rc.ValueStr, Activator.GetNumberFormat()) * (3.1415926535898 / 180.0);
								ReadCurrentRecord();
								if (rc.CodeStr!=73) return false;
								bool isccwarc=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any)==1;
								// A clockwise arc has its angles mirrored and swapped: start 30°
								// and end 90° become start 270° and end 330°, in radians, before
								// FixAngle.
								if (!isccwarc)
								{
									double tembng=6.2831853071796 - et;
									et=6.2831853071796 - st;
									st=tembng;
								}
								car.StartAngle=Globals.FixAngle(st);
								car.EndAngle=Globals.FixAngle(et);
								paths.AddItem(car);
								break;
							case 3:
                                vdEllipse ell = new vdEllipse();
                                cntr = new gPoint();
								ReadCurrentRecord();
								if (rc.CodeStr!=10) return false;
                                cntr.x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								ReadCurrentRecord();
								if (rc.CodeStr!=20) return false;
                                cntr.y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								cntr.z=0;
								ell.Center=cntr;
                                gPoint majendpt = new gPoint();
								ReadCurrentRecord();
								if (rc.CodeStr!=11) return false;
                                majendpt.x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								ReadCurrentRecord();
								if (rc.CodeStr!=21) return false;
                                majendpt.y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								majendpt.z=0;
								ReadCurrentRecord();
								if (rc.CodeStr!=40) return false;
                                double minratio = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
								// The major axis end point is taken relative to the origin.
								// Example: (3,4) gives major length 5 and a ratio of 0.5 gives
								// minor length 2.5; a ratio above 1 makes the minor length equal
								// the major.
								ell.MajorAngle= Globals.GetAngle(new gPoint(0,0,0),majendpt);
								ell.MinorLength=0;
								ell.MajorLength=new gPoint(0,0,0).Distance3D(majendpt);
								if ((minratio*ell.MajorLength)>ell.MajorLength) ell.MinorLength=ell.MajorLength;
									else ell.MinorLength=minratio*ell.MajorLength;
								ReadCurrentRecord();
								if (rc.CodeStr!=50) return false;
                                st = ReadDouble(rc.ValueStr, Activator.GetNumberFormat()) * 3.1415926535898 / 180.0;
								ReadCurrentRecord();
								if (rc.CodeStr!=51) return false;
                                et = ReadDouble(rc.ValueStr, Activator.GetNumberFormat()) * 3.1415926535898 / 180.0;
								ReadCurrentRecord();
								if (rc.CodeStr!=73) return false;
								isccwarc=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any)==1;
								if (!isccwarc)
								{
									// Same mapping as for arcs: the new start is 2π minus the old
									// end and the new end is 2π minus the old start.
									double tembng=st;
									st=6.2831853071796 - et;
									et=6.2831853071796 - tembng;
								}
								ell.StartAngle=Globals.FixAngle(st);
								ell.EndAngle=Globals.FixAngle(et);
								paths.AddItem(ell);
								break;
							case 4:
								ReadCurrentRecord();
								if (rc.CodeStr!=94) return false;
								// Degree, rational and periodic values are parsed only to consume
								// and check their records; nothing is kept.
								int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
								ReadCurrentRecord();
								if (rc.CodeStr!=73) return false;
								int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any); //rational
								ReadCurrentRecord();
								if (rc.CodeStr!=74) return false;
								int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any); //periodic
								ReadCurrentRecord();
								if (rc.CodeStr!=95) return false;
								int knots=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
								ReadCurrentRecord();
								if (rc.CodeStr!=96) return false;
								int vvertex=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
								DoubleArray kns=new DoubleArray();
								DoubleArray weight=new DoubleArray();
								for(e=0;e<knots;e++)
								{
									ReadCurrentRecord();
                                    kns.Add(ReadDouble(rc.ValueStr, Activator.GetNumberFormat()));
								}
								vdPolyline pl=new vdPolyline();
                                Vertexes Vl = new Vertexes();
                                Vertex nvvl = null;
								// One record is read ahead; each control point takes x from code
								// 10 and y from code 20 only when present, and consumes a code 42
								// weight if present, so the loop ends with the next record already
								// current.
								ReadCurrentRecord();
								for(e=0;e<vvertex;e++)
								{
									nvvl=new Vertex();
									if (rc.CodeStr==10) nvvl.x =  ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
									ReadCurrentRecord();
									if (rc.CodeStr==20) nvvl.y =  ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
									ReadCurrentRecord();
									if (rc.CodeStr==42)  
									{
										weight.Add( ReadDouble(rc.ValueStr, Activator.GetNumberFormat()));
										ReadCurrentRecord();
									}
									nvvl.z=0;
									Vl.Add(nvvl);
								}
								pl.VertexList=Vl;
								// The spline is stored as a polyline of control points with the
								// knots and any weights read above.
								pl.SPlineFlag=VdConstSplineFlag.SFlagCONTROLPOINTS  ;
								pl.Knots=kns;
								pl.Weights=weight;
								paths.AddItem(pl);
								break;
							default:
								return false;
						}
					}
				}
				// Unless a spline edge already left code 97 current, the next record is read; a 97
				// record is followed by any number of 330 records, all skipped.
				if (rc.CodeStr!=97) ReadCurrentRecord();
				if (rc.CodeStr==97)
				{
					ReadCurrentRecord();
					while(rc.CodeStr==330) ReadCurrentRecord();
				}
				myhatch.PolyCurves.AddItem(paths);
			}
			myhatch.PolyCurves.MakeHatchValid();
			if (myhatch.HatchProperties!=null && !myhatch.PolyCurves.IsHatchValid ()) 
			{
                myhatch.HatchProperties.HatchMode=vdRender.HatchingMethod.htBoundary;
			}
			return true;
		}
		/// <summary>
		/// The current record holds the number of pattern lines. Each line needs codes 53, 43, 44,
		/// 45, 46 and 79 in that order, then that many dash lengths; a mismatch or a negative dash
		/// count stops the loop, keeping lines already added.
		/// </summary>
		bool AddPatternData(vdPolyhatch myhatch , string name)
		{
			Record rc=CurrentRecord;
			int c;
			int nl = int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
			for (int i=0;i<nl;i++)
			{
				double angle; double x; double y; double offx; double offy; int numdashes;
				ReadCurrentRecord();
				if (rc.CodeStr!=53) 
				{
					break;
				}

                // The line angle arrives in degrees and is stored in radians.
                angle = ReadDouble(rc.ValueStr, Activator.GetNumberFormat()) * (3.1415926535898 / 180.0);
				ReadCurrentRecord();
				if (rc.CodeStr!=43) 
				{
					break;
				}
                x = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if (rc.CodeStr!=44) 
				{
					break;
				}
                y = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if (rc.CodeStr!=45) 
				{
					break;
				}
                offx = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if (rc.CodeStr!=46) 
				{
					break;
				}
                offy = ReadDouble(rc.ValueStr, Activator.GetNumberFormat());
				ReadCurrentRecord();
				if (rc.CodeStr!=79) 
				{
					break;
				}
				numdashes=int.Parse(rc.ValueStr,System.Globalization.NumberStyles.Any);
				if (numdashes<0) 
				{
					break;
				}
				List<double> dashes=new List<double>();
				// Dash length records are read without checking their group codes.
				for (c=0;c<numdashes;c++)
				{
					ReadCurrentRecord();
                    dashes.Add(ReadDouble(rc.ValueStr, Activator.GetNumberFormat()));
				}
				// Each complete line is appended to the hatch's pattern as a grPatternLine with
				// its angle, base point, offset and dash lengths.
				myhatch.HatchProperties.HatchPattern.PatternLines.AddItem (new VectorDraw.DrawElements.grPatternLine (angle,x,y,offx,offy,dashes.ToArray(),false));
			}
			return true;
		}
	} 
}
