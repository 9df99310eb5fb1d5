/*
 * Runs LINQ queries over an in-memory array of anonymous records. Each result is only assigned to
 * a local, and the deferred queries are never enumerated.
 */
using System;
using System.Linq;

namespace DALMERO.DAL.Linq
{
    public class LinqDemo
    {
        public void Mykkk()
        {
            var employeeList = new[] {
                new {id = 1,inst = "guitar",name = "john"},
                new {id = 2,inst = "guitar",name = "george"},
                new {id = 3,inst = "guitar",name = "paul"},
                new {id = 4,inst = "drums",name = "ringo"},
                new {id = 5,inst = "drums",name = "pete"}
            };
            // When enumerated, this keeps the guitar records, ids 1, 2 and 3.
            var result = employeeList.Where(b => b.inst == "guitar");
            // GroupBy keeps groups in first-seen order after the sort by id, so flattening yields
            // ids 1 to 5 again; the index i is paired and then dropped.
            var grouped_sorted = employeeList
                .OrderBy(m => m.id)
                .ToList()
                .GroupBy(x => x.inst)
                .SelectMany(t => t.Select((b, i) => new { b, i }))
                .Select(m => m.b);

            // Numbers each record within its instrument group from 1 by zipping it with Range(1,
            // count): john 1, george 2, paul 3, ringo 1, pete 2.
            var zip = employeeList.OrderBy(x => x.id)
                .GroupBy(x => x.inst)
                .Select(g => new { g, count = g.Count() })
                .SelectMany(t => t.g.Select(b => b).Zip(Enumerable.Range(1, t.count), (j, i) => new { j.inst, j.name, i }));

        }
    }
}
