/*
 * Declares two enumerations: Section lists seven named parts of a drawing file, including Unknown
 * and EndOfFile, and checkResolve lists six named cases.
 */
using VectorDraw.Professional;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using Microsoft.VisualBasic;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.ComponentModel;
using VectorDraw.Professional.vdFigures.HatchLoops;
using VectorDraw.Serialize;
using VectorDraw.Professional.Modeler;

namespace talveRia
{
    public enum Section
    {
        Header,
        Tables,
        Blocks,
        Entities,
        Objects,
        Unknown,
        EndOfFile
    }
    
    public enum checkResolve
    {
        LineTypeWithText
        , DimArrowBlock
        , HeaderValues
        , DimStyleTextStyle
        , DimensionBlock
        , InvInsert
    }
}
