/*
 * Builds a lookup table from command keys to action objects taken from an EditorHost, with each
 * key read from the string resources and each value cast to ITransaction. All the work happens in
 * the constructor, which reads the host's action fields, three of them held on host.Tools, and
 * adds one entry per field to commandMap. Callers then look actions up by key. Each value is read
 * once at construction, so later changes to the host's fields do not reach the table.
 */
using System.Collections.Generic;

internal sealed class CommandTable
{
    /// <summary>
    /// If two resource lookups give the same key, Dictionary.Add throws ArgumentException, and if a
    /// lookup gives null it throws ArgumentNullException, so construction fails instead of leaving
    /// a partial table. A field holding an object that does not implement ITransaction makes the
    /// cast throw InvalidCastException. A null field is stored as a null value.
    /// </summary>
    public CommandTable(EditorHost host)
    {
        // The dictionary uses the default case-sensitive string comparer, so a lookup key must
        // match the resource text exactly, including case.
        this.commandMap = new Dictionary<string, ITransaction>();
        this.commandMap.Add(StringResourceLoader.LookupString(-622429518), (ITransaction)host.col);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429565), (ITransaction)host.com);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429556), (ITransaction)host.con);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429537), (ITransaction)host.coo);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429452), (ITransaction)host.cop);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458165), (ITransaction)host.coq);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429483), (ITransaction)host.cor);
        this.commandMap.Add(StringResourceLoader.LookupString(-622454054), (ITransaction)host.cos);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458600), (ITransaction)host.cot);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458523), (ITransaction)host.cou);
        // SelectTool and CountTool are mapped the same way as the short-named members. This
        // constructor is the only code in the class that adds entries.
        this.commandMap.Add(StringResourceLoader.LookupString(-622458263), (ITransaction)host.SelectTool);
        this.commandMap.Add(StringResourceLoader.LookupString(-622450680), (ITransaction)host.cow);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458193), (ITransaction)host.CountTool);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458221), (ITransaction)host.coy);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458212), (ITransaction)host.coz);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429908), (ITransaction)host.cpa);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429949), (ITransaction)host.cpb);
        // These three actions are members of host.Tools rather than of the host, so host.Tools must
        // already be set when the table is built.
        this.commandMap.Add(StringResourceLoader.LookupString(-622458156), (ITransaction)host.Tools.penTool);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458570), (ITransaction)host.Tools.lineTool);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429936), (ITransaction)host.Tools.arcTool);
        // From here on the entries come from the host itself again, so only the three lines above
        // depend on host.Tools.
        this.commandMap.Add(StringResourceLoader.LookupString(-622458135), (ITransaction)host.cpd);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429855), (ITransaction)host.cpe);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458346), (ITransaction)host.cpf);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429840), (ITransaction)host.cpg);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458254), (ITransaction)host.cph);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458241), (ITransaction)host.cpi);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458294), (ITransaction)host.cpj);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458281), (ITransaction)host.cpk);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458206), (ITransaction)host.cpl);
        this.commandMap.Add(StringResourceLoader.LookupString(-622436163), (ITransaction)host.cpm);
        this.commandMap.Add(StringResourceLoader.LookupString(-622436681), (ITransaction)host.cpn);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429881), (ITransaction)host.cpo);
        this.commandMap.Add(StringResourceLoader.LookupString(-622455004), (ITransaction)host.cpp);
        this.commandMap.Add(StringResourceLoader.LookupString(-622454987), (ITransaction)host.cpq);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429790), (ITransaction)host.cpr);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429771), (ITransaction)host.cps);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429818), (ITransaction)host.cpt);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429795), (ITransaction)host.cpu);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443720), (ITransaction)host.cpv);
        this.commandMap.Add(StringResourceLoader.LookupString(-622459337), (ITransaction)host.cpw);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429710), (ITransaction)host.cpx);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443655), (ITransaction)host.cpy);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443017), (ITransaction)host.cpz);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443704), (ITransaction)host.cqa);
        this.commandMap.Add(StringResourceLoader.LookupString(-622459350), (ITransaction)host.cqb);
        this.commandMap.Add(StringResourceLoader.LookupString(-622446792), (ITransaction)host.cqc);
        this.commandMap.Add(StringResourceLoader.LookupString(-622458514), (ITransaction)host.cqd);
        this.commandMap.Add(StringResourceLoader.LookupString(-622429753), (ITransaction)host.cqe);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443036), (ITransaction)host.cqf);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443066), (ITransaction)host.cqg);
        this.commandMap.Add(StringResourceLoader.LookupString(-622443043), (ITransaction)host.cqh);
    }

    /// <summary>
    /// The field is public and mutable, so any holder of the table can add, replace or remove
    /// entries after construction. The indexer throws KeyNotFoundException for an unknown key,
    /// while TryGetValue returns false.
    /// </summary>
    public Dictionary<string, ITransaction> commandMap;
}
