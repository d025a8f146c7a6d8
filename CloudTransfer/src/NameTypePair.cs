/*
 * Pairs a name with a resource type. Both are set once, through private setters in the
 * constructor, and are only read after that.
 */
using System;

internal sealed class NameTypePair
{
    private String name;        // the name
    private ResourceType type;  // the type

    public NameTypePair(String name, ResourceType type)
    {
        this.SetName(name);
        this.SetValueType(type);
    }

    // Gets the name
    public String GetName()
    {
        return this.name;
    }

    private void SetName(String value)
    {
        this.name = value;
    }

    // Gets the type
    public ResourceType GetValueType()
    {
        return this.type;
    }

    private void SetValueType(ResourceType value)
    {
        this.type = value;
    }
}
