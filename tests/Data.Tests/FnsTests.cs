/*
 * Exercises the FNS document, file, user and group services against the test database, using the
 * DbTest helpers Crud, Uow and UserId. Documents and files go through the generic Crud helper. A
 * document is created on its own first so that the file rows have a parent id. Users and groups
 * use explicit create, get, update and delete calls, each in a fresh unit of work, so every read
 * sees what an earlier one committed. A group's rights and members are nested lists, and an update
 * replaces them rather than merging them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Services;
using Xunit;

namespace Data.Tests
{
    public class FnsTests : DbTest
    {
        /// <summary>
        /// Doc builds document DTOs that differ only by doc_number, the field Crud is given as the
        /// key that tells the rows apart.
        /// </summary>
        private static FnsDocumentDTO Doc(string number) => new FnsDocumentDTO { type = 311, user_id = UserId, date = DateTime.Now, doc_number = number, source_type = 7, source_id = 1 };

        [Fact]
        public void DocumentsAndFiles()
        {
            // The filter narrows to source_type 7 and sorts by id descending; the two lambdas read
            // and change doc_number.
            Crud(u => new FnsDocumentService(u), Doc("fd-1"), Doc("fd-2"), new FnsDocumentFilterDTO { source_type = 7, sort_by_id = true, direction_asc = false }, x => x.doc_number, x => x.doc_number = "fd-1x");
            int doc;
            using (var s = new FnsDocumentService(Uow()))
                doc = s.Create(Doc("fd-3")).Value;
            Crud(u => new FnsFileService(u), new FnsFileDTO { fns_document_id = doc, file = "f1.xml", status = 1 }, new FnsFileDTO { fns_document_id = doc, file = "f2.xml", status = 2 },
                new FnsFileFilterDTO { fns_document_id = doc, sort_by_status = true }, x => x.file, x => x.file = "f1x.xml");
            using (var s = new FnsFileService(Uow()))
            {
                // With at least three files under the document, Find with the trailing 1, 1
                // arguments must still return exactly one row, whatever sort_by_name is.
                s.Create(new FnsFileDTO { fns_document_id = doc, file = "f3.xml", status = 2 });
                Assert.Single(s.Find(new FnsFileFilterDTO { fns_document_id = doc, sort_by_name = false }, out var count, 1, 1));
            }
            // Pins the fixed Russian text that FnsSourceType.Description returns for code 10.
            Assert.Equal("Фактическое уничтожение", Solrifen.BLL.Logic.FnsSourceType.Description(10));
        }

        [Fact]
        public void GroupsWithRightsAndUsers()
        {
            int user, group;
            using (var s = new FnsUserService(Uow()))
                user = s.Create(new FnsUserDTO { username = "fu", owner_id = UserId, system_user_id = UserId, status = 1, date = DateTime.Now, auth_date = DateTime.Now }).Value;
            using (var s = new FnsUserService(Uow()))
                Assert.Equal("fu", ((FnsUserDTO)s.Find(new FnsUserFilterDTO { status_list = new[] { 1 } }).Single()).username);
            // make builds a group whose rights and members come from the two arrays, so one shape
            // serves both the create and the later replacement.
            Func<string[], int[], FnsGroupDTO> make = (rights, users) => new FnsGroupDTO { group_name = "g", owner_id = UserId, date = DateTime.Now,
                group2right = rights.Select(r => new FnsGroup2RightDTO { right = r }).ToList(), group2user = users.Select(x => new FnsGroup2UserDTO { user_id = x }).ToList() };
            using (var s = new FnsGroupService(Uow()))
                group = s.Create(make(new[] { "R1", "R2" }, new[] { user })).Value;
            using (var s = new FnsGroupService(Uow()))
            {
                var g = (FnsGroupDTO)s.Get(group);
                // Rights are sorted before the comparison, so the order in which the service
                // returns them does not matter.
                Assert.Equal(new[] { "R1", "R2" }, g.group2right.Select(x => x.right).OrderBy(x => x));
                Assert.Equal(user, g.group2user.Single().user_id);
            }
            // The replacement has one new right and no users; setting id makes Update target the
            // stored group.
            var changed = make(new[] { "R3" }, new int[0]);
            changed.id = group;
            using (var s = new FnsGroupService(Uow()))
                s.Update(changed);
            using (var s = new FnsGroupService(Uow()))
            {
                var g = (FnsGroupDTO)s.Get(group);
                // R1 and R2 are gone and the member list is empty, which shows that Update
                // replaces both nested collections as a whole.
                Assert.Equal("R3", g.group2right.Single().right);
                Assert.Empty(g.group2user);
                // The group is deleted in this unit of work; that it is gone is checked at the end
                // from a new one.
                s.Delete(group);
            }
            using (var s = new FnsUserService(Uow()))
            {
                // Update is given every field again, not just username, under the id of the
                // created user.
                s.Update(new FnsUserDTO { id = user, username = "fu2", owner_id = UserId, system_user_id = UserId, status = 1, date = DateTime.Now, auth_date = DateTime.Now });
                Assert.Equal("fu2", ((FnsUserDTO)s.Get(user)).username);
                s.Delete(user);
                // Get gives null for a deleted id instead of throwing; the final group check
                // relies on the same behaviour.
                Assert.Null(s.Get(user));
            }
            using (var s = new FnsGroupService(Uow()))
                Assert.Null(s.Get(group));
        }
    }
}
