/*
 * Declares the handler type for an erase-entity event, marked by TypeIdentifier for type
 * equivalence.
 */
namespace VDrawLib5 {
    using System.Resources;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using AxHost = System.Windows.Forms.AxHost;
    
    [TypeIdentifier("ebde3150-690a-4fe1-abb9-48e69b6e0d36", "VDrawLib5._DVdrawEvents_EraseEntityEventHandler")]
    public delegate void _DVdrawEvents_EraseEntityEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] VDrawI5.vdPrimary Entity, [In()] [Out()] ref short Cancel);
}
