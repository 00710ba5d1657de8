/*
 * Contract for recording a type with a registry.
 */
using System;
using System.Xml.Serialization;
namespace Moonlit;


public interface ITypeRegister
{
    void Register(Type type);
}
